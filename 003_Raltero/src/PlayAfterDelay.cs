/*
 * Holds the attached particle system paused at Start, then plays it after delay seconds.
 */
using UnityEngine;

public class PlayAfterDelay : MonoBehaviour
{
    public float delay;

    // Use this for initialization
    void Start ()
    {
        GetComponent<ParticleSystem>().Pause();
        Invoke("PlayPfx", delay);
    }

    void PlayPfx()
    {
        GetComponent<ParticleSystem>().Play();
    }
}
