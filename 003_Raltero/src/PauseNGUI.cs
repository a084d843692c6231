/*
 * Caches this object's UITweeners (including children when pauseChildren is set) at Start;
 * ClockPaused disables them while paused and re-enables them afterwards.
 */
using UnityEngine;

public class PauseNGUI : MonoBehaviour {

  [SerializeField]
  private bool pauseChildren;

  UITweener[] _tweens;

  void Start () {
    if (pauseChildren)
    {
      _tweens = GetComponentsInChildren<UITweener>();
    }
    else
    {
      _tweens = GetComponents<UITweener>();
    }

  }

  void OnDestroy()
  {
  }

  void ClockPaused(bool paused)
  {
    for (int i = 0; i < _tweens.Length; ++i)
    {
      _tweens[i].enabled = !paused;
    }
  }
}
