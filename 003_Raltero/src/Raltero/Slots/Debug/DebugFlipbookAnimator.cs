/*
 * Plays the attention or win animation on one assigned FlipBookAnimator when a UI button calls
 * Attention or Win.
 */
using UnityEngine;
using Raltero.Slots.Rendering;
using Raltero.Slots.Tiles.Factories;

namespace Raltero.Slots.Debug
{
  public class DebugFlipbookAnimator : MonoBehaviour 
  {  
    public FlipBookAnimator fba;

    public void Attention() {
      fba.Animate (TileAnimation.ATTENTION);
    }

    public void Win() {
      fba.Animate (TileAnimation.WIN);
    }
  }
}
