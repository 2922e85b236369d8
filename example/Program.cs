using UnityEngine;
using UnityEngine.Events;

// Each input line is a frame of 0.1 s: the listener's distance from the target and its clip's sample.
var scene = new Scene(() => Console.WriteLine("loop"));
while (Console.ReadLine()?.Split(' ') is [var distance, var sample])
{
    scene.Frame(float.Parse(distance), int.Parse(sample));
    Console.WriteLine($"{scene.Clip.volume:0.##} {scene.Background.volume:0.##}");
}

// The scene the scripts are made for, with its serialized fields set.
public class Scene
{
    public AudioSource Clip, Background = new GameObject().AddComponent<AudioSource>();
    GameObject listener = new();
    PlayerLoop loop;

    public Scene(Action onLoop)
    {
        Clip = listener.AddComponent<AudioSource>();
        Clip.volume = 0;
        var trigger = listener.AddComponent<LongDistanceTrigger>();
        trigger.SetField("imageTarget", new GameObject());
        trigger.SetField("backgroundAudioSource", Background);
        var tracker = listener.AddComponent<AudioSourceLoopTracker>();
        tracker.SetField("onLoop", new UnityEvent(onLoop));
        loop = new PlayerLoop(trigger, tracker);
    }

    public void Frame(float distance, int sample)
    {
        listener.transform.position = new Vector3(distance, 0, 0);
        Clip.timeSamples = sample;
        loop.Frame(.1f);
    }
}
