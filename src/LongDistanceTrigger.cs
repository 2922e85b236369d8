/*
 * Cross-fades this object's own audio against a background source as a tracked image target moves
 * across a distance threshold. Update measures the distance each frame and starts a fade only when
 * the threshold is crossed, not while it stays on one side. Each fade runs as one coroutine at a
 * time. LateUpdate keeps the background volume at one minus the foreground while a fade is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(AudioSource))]
public class LongDistanceTrigger : MonoBehaviour
{
    [SerializeField]
    private GameObject imageTarget;

    [SerializeField]
    private float distanceTrigger = 6f;

    public float distance;
    /// <summary>
    /// Starts at 0, so if the first measured distance is beyond the trigger, the first frame counts
    /// as moving away.
    /// </summary>
    private float pDistance;
    
    [SerializeField]
    private float FadeTime = 1f;
    private Coroutine fadeCoroutine;

    private AudioSource audioSource;
    [SerializeField]
    private AudioSource backgroundAudioSource;
    private bool shouldFadeBackground;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(imageTarget.transform.position, transform.position);
        
        // Strict comparisons: a distance exactly equal to distanceTrigger triggers neither fade.
        bool isFar = pDistance < distanceTrigger && distance > distanceTrigger;
        bool isNear = pDistance > distanceTrigger && distance < distanceTrigger;
        if (isFar)
        {
            FadeToVolume(1f);
        }
        else if (isNear)
        {
            FadeToVolume(0f);
        }
        
        pDistance = distance;
    }

    private void FadeToVolume(float target)
    {
        // Stops any running fade so two coroutines never step the volume in opposite directions.
        if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
        }

        fadeCoroutine = StartCoroutine(_Fade(target));
    }

    private IEnumerator _Fade(float targetValue)
    {
        shouldFadeBackground = true;

        float coroutineTime = .1f;

        // Step per tick. With FadeTime 1, each 0.1 s tick adds 0.1, so a full fade takes about ten
        // ticks.
        float delta = coroutineTime / FadeTime;
        
        while (audioSource.volume != targetValue)
        {
            // dir is +1 or -1. The loop exits before the difference is zero, so this never divides
            // by zero.
            float dir = (targetValue - audioSource.volume) / Mathf.Abs(targetValue - audioSource.volume);
            // Targets are only 0 or 1, so the clamp lands exactly on the target and ends the loop.
            audioSource.volume = Mathf.Clamp01(audioSource.volume + delta * dir);

            yield return new WaitForSeconds(coroutineTime);
        }

        if (targetValue == 0)
        {
            // Background mirroring stops once the foreground is silent; the next line sets the
            // background to 1.
            shouldFadeBackground = false;
        }
        backgroundAudioSource.volume = Mathf.Clamp01( 1 - audioSource.volume);
    }

    private void LateUpdate()
    {
        if (shouldFadeBackground)
        {
            backgroundAudioSource.volume = Mathf.Clamp01( 1 - audioSource.volume);
        }
    }
}
