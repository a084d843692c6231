/*
 * Plays an AudioSource after a delay at one chosen lifecycle moment: Awake, OnEnable or Start.
 */
using UnityEngine;

public class PlayDelayedSoundBehaviour : MonoBehaviour
{
    public enum PlayEvent
    {
        OnAwake,
        OnStart,
        OnEnable
    }
    
    [SerializeField] private AudioSource _source;
    [SerializeField] private PlayEvent _playOnEvent = PlayEvent.OnStart;
    [SerializeField] private float _startDelay;

    private void Awake()
    {
        // Turned off so the source does not also start by itself, leaving this component as the
        // only trigger.
        _source.playOnAwake = false;
        Play(PlayEvent.OnAwake);
    }

    
    private void Start()
    {
        Play(PlayEvent.OnStart);
    }

    /// <summary>
    /// Unlike Awake and Start, this runs again on every re-enable, so that choice replays each
    /// time.
    /// </summary>
    private void OnEnable()
    {
        Play(PlayEvent.OnEnable);
    }

    private void Play(PlayEvent currentEvent)
    {
        if (currentEvent == _playOnEvent)
        {
            _source.PlayDelayed(_startDelay);
        }
    }
}
