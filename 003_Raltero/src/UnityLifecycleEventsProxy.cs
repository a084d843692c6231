/*
 * Re-raises Unity lifecycle callbacks as UnityEvents, so listeners wired in the inspector run at
 * each stage; unassigned events are skipped.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityLifecycleEventsProxy : MonoBehaviour
{
    [SerializeField] private UnityEvent _awakeEvent;
    [SerializeField] private UnityEvent _startEvent;
    [SerializeField] private UnityEvent _enableEvent;
    [SerializeField] private UnityEvent _disableEvent;
    [SerializeField] private UnityEvent _destroyEvent;

    private void Awake()
    {
        _awakeEvent?.Invoke();
    }

    private void Start()
    {
        _startEvent?.Invoke();
    }

    /// <summary>
    /// Runs after Awake and before Start, and again each time the object is re-enabled.
    /// </summary>
    public void OnEnable()
    {
        _enableEvent?.Invoke();
    }

    public void OnDisable()
    {
        _disableEvent?.Invoke();
    }

    public void OnDestroy()
    {
        _destroyEvent?.Invoke();
    }
}
