/*
 * Exposes three events (wilds expanded, clear, expand at a Vector2 position) alongside methods to
 * expand wilds at reel grid coordinates, mark all as expanded, and clear them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WildSavanna
{
    public interface IExpandingWildContainerPM
    {
        event System.Action WildsExpanded;
        event System.Action ClearExpandedWilds;
        event System.Action<Vector2> ExpandWildAtPosition;
        void ExpandWildsAtReelGridCoords(List<Vector2> reelGridCoords);
        void AllWildsHaveExpanded();
        void ClearAllExpandingWilds();
    }
}
