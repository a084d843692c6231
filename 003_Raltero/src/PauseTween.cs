/*
 * ClockPaused pauses or resumes this object's iTween animations, including its children's when
 * pauseChildren is set.
 */
using UnityEngine;

public class PauseTween : MonoBehaviour {

  [SerializeField]
  private bool pauseChildren;

  void Start () {
  }

  void OnDestroy()
  {
  }

  void ClockPaused(bool paused)
  {
    if (paused)
    {
      iTween.Pause(gameObject, pauseChildren);
    }
    else
    {
      iTween.Resume(gameObject, pauseChildren);
    }
  }
}
