/*
 * Sequence task that expands wilds over a whole reel when the spin's reel grid has a reel made
 * entirely of the configured wild symbol. It builds that reel's column of coordinates and asks the
 * expanding-wild container to expand them. It completes only when the container raises
 * WildsExpanded. When no reel qualifies, it completes at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.Tasks;
using Raltero.Slots.Services.Providers;
using UnityEngine;
using Zenject;

namespace WildSavanna
{
    [SPKTask("ExpandAllWildsTask")]
    public class ExpandAllWildsTask : AbstractTask
    {
        #region Constructor
        public ExpandAllWildsTask(ISpinDataProvider spinDataProvider, IExpandingWildContainerPM expandingWildContainer, ExpandingWildVO expandingWildVO)
        {
            _spinDataProvider = spinDataProvider;
            _expandingWildContainer = expandingWildContainer;
            _expandingWildVO = expandingWildVO;
        }
        #endregion

        #region AbstractTask Methods

        public override void Execute()
        {
            int reelIndex;

            if (FindWildReel(out reelIndex))
            {
                var coords = GetSymbolsCoord(reelIndex);
                // Subscribing before the request matters because the container raises
                // WildsExpanded synchronously for an empty list, and that event would otherwise be
                // missed.
                _expandingWildContainer.WildsExpanded += OnWildsExpanded;
                _expandingWildContainer.ExpandWildsAtReelGridCoords(coords);
            }
            else
            {
                Complete();
            }
        }

        #endregion

        #region Private Methods

        private bool FindWildReel(out int reelIndex)
        {
            // FindIndex returns the first reel whose length equals its wild count, so only one
            // reel is expanded per run; for example [W,W,W] matches and [W,A,W] does not.
            reelIndex = _spinDataProvider.GetReelGridSymbols().FindIndex(reel => reel.Count == reel.Where(x => x == _expandingWildVO.wildSymbolID).Count());
            return reelIndex >= 0;
        }

        private List<Vector2> GetSymbolsCoord(int reelIndex)
        {
            // Row count comes from the first reel, and each coordinate is (reel, row): reel 2 with
            // three rows gives (2,0), (2,1), (2,2).
            var rowCount = _spinDataProvider.GetReelGridSymbols().First().Count;
            List<Vector2> reelGridCoords = new List<Vector2>();

            for(int i = 0; i < rowCount; i++)
            {
                reelGridCoords.Add(new Vector2(reelIndex, i));
            }

            return reelGridCoords;
        }

        #endregion

        #region Event Handlers

        private void OnWildsExpanded()
        {
            // Unsubscribes before completing so a later WildsExpanded cannot complete this task a
            // second time.
            _expandingWildContainer.WildsExpanded -= OnWildsExpanded;
            Complete();
        }

        #endregion

        #region Fields

        private ISpinDataProvider _spinDataProvider;
        private IExpandingWildContainerPM _expandingWildContainer;
        private ExpandingWildVO _expandingWildVO;

        #endregion
    }
}
