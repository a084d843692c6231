/*
 * Button hook that hides the assigned dark reels overlay view through its Hide method.
 */
using UnityEngine;

using Raltero.Slots.VisualComponents.DarkReelsOverlay;
namespace Raltero.Slots.Debug
{
  public class DebugHideOverlayButton : MonoBehaviour 
  {  
    public MaskableDarkOverlayView darkOverlay;
    public void Hide()
    {
      darkOverlay.Hide();
    }
  }
}
