/*
 * Sets Unity's global Time.timeScale, where 0 freezes scaled time and 2 doubles it.
 */
using UnityEngine;

namespace Raltero.Slots.Debug
{
  public class DebugToggleTimeSpeed : MonoBehaviour
  {
    public void ChangeTimeSpeed(float value)
    {
      Time.timeScale = value;
    }
  }
}
