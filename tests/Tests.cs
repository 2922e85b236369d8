/*
 * Drives a Scene frame by frame with chosen distances and samples, then checks how often the loop
 * callback fires and how the clip and background volumes move.
 */
using Xunit;

public class Tests
{
    [Fact]
    public void LoopTrackerFiresOnceAWrap()
    {
        var loops = 0;
        var scene = new Scene(() => loops++);
        // The sample falls twice, from 9 to 2 and from 4 to 1, so two loops are expected; repeated
        // samples add none.
        foreach (var sample in new[] { 0, 5, 5, 9, 2, 4, 1, 1 }) scene.Frame(0, sample);
        Assert.Equal(2, loops);
    }

    // The clip's volume each frame; the background is at 1 - volume in every one.
    static float[] Play(params float[] distances)
    {
        var scene = new Scene(() => { });
        return distances.Select(distance =>
        {
            scene.Frame(distance, 0);
            Assert.Equal(1 - scene.Clip.volume, scene.Background.volume, 4);
            return MathF.Round(scene.Clip.volume, 3);
        }).ToArray();
    }

    [Fact]
    public void CrossfadeFollowsTheDistance()
    {
        Assert.Equal([0, .1f, .2f, .3f, .2f, .1f, 0, 0], Play(2, 9, 9, 9, 1, 1, 1, 1));
        // A fresh scene already reaches 0.1 on its first frame.
        Assert.Equal([.1f, .2f], Play(9, 9));
    }
}
