using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(AudioSource))]
public class AudioSourceLoopTracker : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onLoop;

    private AudioSource audioSource;
    private int timeSample;
    private int pTimeSample;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        timeSample = audioSource.timeSamples;
        // While playing, a sample position lower than last frame's means playback wrapped to the
        // start, so each wrap fires once.
        if (audioSource.isPlaying && pTimeSample > timeSample)
        {
            onLoop.Invoke();
        }
        pTimeSample = timeSample;
    }
}
