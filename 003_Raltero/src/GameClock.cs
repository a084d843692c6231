/*
 * Holds a global pause flag and pause-aware waits for coroutines. Setting Paused notifies every
 * OnPaused subscriber, even when the value did not change. WaitForSeconds counts only unpaused
 * time, sampled once per frame. WaitUntilSeconds waits the full time regardless of pause, then
 * keeps waiting while paused. The MonoBehaviour overloads start these waits on the given
 * component.
 */
using System;
using System.Collections;
using UnityEngine;

public static class GameClock {

    private static bool _paused;
    private static Action<bool> OnPausedDelegate;

    public static bool Paused {
        get { return _paused; }
        set {
            _paused = value;
            if (OnPausedDelegate != null)
            {
                OnPausedDelegate(_paused);
            }
        }
    }

    public static event Action<bool> OnPaused {
        add {
            OnPausedDelegate += value;
        }
        remove {
            OnPausedDelegate -= value;
        }
    }
    
    public static IEnumerator WaitForSeconds(float time)
    {
        float lastTime = Time.time;
        float elapsed = 0;
        while (elapsed < time)
        {
            // Paused frames add nothing, so a 1s pause stretches a 2s wait to about 3s.
            if (!Paused)
                elapsed += Time.time - lastTime;
            
            lastTime = Time.time;
            yield return new WaitForEndOfFrame();
        }
    }

    public static Coroutine WaitForSeconds(MonoBehaviour mb, float time)
    {
        return mb.StartCoroutine(WaitForSeconds(time));
    }

    public static IEnumerator WaitUntilSeconds(float time)
    {
        yield return new WaitForSeconds(time);
        while (Paused)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    public static Coroutine WaitUntilSeconds(MonoBehaviour mb, float time)
    {
        return mb.StartCoroutine(WaitUntilSeconds(time));
    }

}
