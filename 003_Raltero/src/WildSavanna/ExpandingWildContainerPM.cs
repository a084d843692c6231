using System;
using System.Collections.Generic;
using UnityEngine;

namespace WildSavanna
{
    public class ExpandingWildContainerPM : IExpandingWildContainerPM
    {
        #region IExpandingWildContainerPM events
        public event Action<Vector2> ExpandWildAtPosition;
        public event Action ClearExpandedWilds;
        public event Action WildsExpanded;
        #endregion

        #region IExpandingWildContainerPM Methods
        public void ExpandWildsAtReelGridCoords(List<Vector2> reelGridCoords)
        {
            if(reelGridCoords != null && reelGridCoords.Count > 0)
            {
                for (int i = 0; i < reelGridCoords.Count; i++)
                {
                    ExpandWildAtPosition?.Invoke(reelGridCoords[i]);
                }
            }
            else
            {
                // Raised here only when the list is null or empty, so
                // waiting tasks still complete.
                WildsExpanded?.Invoke();
            }
        }

        /// <summary>
        /// Called by the view once the expansion animation has finished, raising WildsExpanded.
        /// </summary>
        public void AllWildsHaveExpanded()
        {
            WildsExpanded?.Invoke();
        }

        public void ClearAllExpandingWilds()
        {
            ClearExpandedWilds?.Invoke();
        }
        #endregion
    }
}
