/*
 * Takes reel grid coordinates for wilds to expand and the reels currently occupied. Declares
 * per-position expand, all-expanded and clear events for listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.ExpandingWild {
  public interface IExpandingWildContainerPM {

    void ExpandWildsAtReelGridCoords(List<Vector2> reelGridCoords);
    void AllWildsHaveExpanded();
    void ClearAllExpandingWilds();
    void UpdateReelsCurrentlyOccupied(List<int> reels);
    event Action WildsExpanded;
    event Action ClearExpandedWilds;
    event Action<Vector2> ExpandWildAtPosition;
  }
}
