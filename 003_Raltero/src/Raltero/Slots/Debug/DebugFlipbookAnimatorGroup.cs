/*
 * Plays the same attention or win animation on every FlipBookAnimator in the list, one after
 * another in list order, from a single button press.
 */
using System.Collections.Generic;
using UnityEngine;
using Raltero.Slots.Rendering;
using Raltero.Slots.Tiles.Factories;

namespace Raltero.Slots.Debug
{
  public class DebugFlipbookAnimatorGroup : MonoBehaviour 
  {  
    public List<FlipBookAnimator> fbaList;

    public void Attention() {
      fbaList.ForEach (fba => fba.Animate (TileAnimation.ATTENTION));
    }

    public void Win() {
      fbaList.ForEach (fba => fba.Animate (TileAnimation.WIN));
    }
  }
}
