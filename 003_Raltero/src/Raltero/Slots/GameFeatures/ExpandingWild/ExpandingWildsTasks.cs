/*
 * Two sequence tasks send wild coordinates to the expanding-wild container and finish when it
 * raises WildsExpanded, or at once when there is nothing to expand. ExpandWildsTask takes the wild
 * symbol from configuration and expands either all visible wilds or only those on reels that hold
 * a winning coordinate. ExpandWinnigWildsTask always applies that winning-reel filter and uses a
 * fixed symbol ID.
 */
using System.Collections.Generic;
using System.Linq;


namespace Raltero.Slots.GameFeatures.ExpandingWild
{
	using Raltero.Slots.GameStates.SerializableConfig;
	using Raltero.Slots.Reels.Models;
	using Raltero.Slots.Services.Providers;
	using Raltero.Slots.Sequences;
	using System;
    using UnityEngine;
    using Zenject;

    [SPKTask("ExpandWilds", Description = "If boolean parameter is false then only wilds that part of the wins will be expanded.Otherwise all visible wilds will be expanded.")]
    [SPKParameter("Expand all wilds", typeof(bool), Index = 0)]
    public class ExpandWildsTask : AbstractTask
    {

				/// <summary>
				/// Set from the task's first parameter; true skips the winning-reel filter.
				/// </summary>
				private bool expandAllWilds;
				private IExpandingWildContainerPM expandingWildsPM;
				private IVisibleStoppedTilesModel visibleTilesM;
				private IWinDataProvider winDataProvider;
				private ExpandingWildVO expandingWildVO;

        public ExpandWildsTask(bool expandAllWilds, IExpandingWildContainerPM expandingWildsPM, IVisibleStoppedTilesModel visibleTilesM, IWinDataProvider winDataProvider, ExpandingWildVO expandingWildVO)
        {
            this.expandAllWilds = expandAllWilds;
            this.expandingWildsPM = expandingWildsPM;
            this.visibleTilesM = visibleTilesM;
            this.winDataProvider = winDataProvider;
            this.expandingWildVO = expandingWildVO;
        }

        public override void Execute()
        {
            List<Vector2> wildCoords = visibleTilesM.GetCoordsForTilesWithSymbolID(expandingWildVO.wildSymbolID);

            if (!expandAllWilds)
            {
                // only expand wilds part of the winline
                HashSet<int> winningReelIndices = new HashSet<int>(
                    winDataProvider.GetWinningCoordinates().Select(a => (int)a.x));
                // Backward iteration keeps RemoveAt from shifting entries not yet visited.
                // Example: wilds at (1,0) and (3,2) with winning reels {0,1} leave only (1,0).
                for (int i = wildCoords.Count - 1; i >= 0; i--)
                {
                    Vector2 wildCoord = wildCoords[i];
                    if (!winningReelIndices.Contains((int)wildCoord.x))
                    {
                        wildCoords.RemoveAt(i);
                    }
                }
            }

            if (wildCoords.Count > 0)
            {
                // The handler is subscribed before the call so a synchronous WildsExpanded still
                // completes the task; the handler unsubscribes itself, so a later expansion does
                // not call Complete again.
                expandingWildsPM.WildsExpanded += OnWildsExpanded;
                expandingWildsPM.ExpandWildsAtReelGridCoords(wildCoords);
            }
            else
            {
                // No expansion is requested, so nothing would raise WildsExpanded for this task,
                // and it completes here.
                Complete();
            }
        }

        private void OnWildsExpanded()
        {
            expandingWildsPM.WildsExpanded -= OnWildsExpanded;
            Complete();
        }
    }

    public class ExpandWinnigWildsTask : AbstractTask
    {
        /// <summary>
        /// This field is public, static and mutable, so changing it alters which symbol every
        /// instance of this task treats as wild.
        /// </summary>
        public static string WILD_SYMBOL_ID = "Z";

        private IExpandingWildContainerPM expandingWildContainerPM;
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;
        private IWinDataProvider winDataProvider;

        /// <summary>
        /// Dependencies arrive by method injection after construction, so Execute relies on
        /// injection having run first.
        /// </summary>
        [Inject]
        public void OnPostInject(
            IExpandingWildContainerPM expandingWildContainerPM,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            IWinDataProvider winDataProvider)
        {
            this.expandingWildContainerPM = expandingWildContainerPM;
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            this.winDataProvider = winDataProvider;
        }

        public override void Execute()
        {
            List<Vector2> expandingWildCoords = GetExpandingWildCoords();
            if (expandingWildCoords.Count == 0)
            {
                Complete();
                return;
            }

            expandingWildContainerPM.WildsExpanded += OnWildsExpanded;
            expandingWildContainerPM.ExpandWildsAtReelGridCoords(expandingWildCoords);
        }

        private List<Vector2> GetExpandingWildCoords()
        {
            List<Vector2> expandingCoords = new List<Vector2>();
            List<Vector2> wildCoords = visibleStoppedTilesModel.GetCoordsForTilesWithSymbolID(WILD_SYMBOL_ID);
            var winningCoords = winDataProvider.GetWinningCoordinates();
            // Keeps a wild when any winning coordinate shares its reel (x). The break stops after
            // the first match, so each wild is added at most once even when several winning
            // coordinates lie on its reel.
            foreach (Vector2 wildCoord in wildCoords)
            {
                foreach (var winningCoord in winningCoords)
                {
                    if (winningCoord.x == wildCoord.x)
                    {
                        expandingCoords.Add(wildCoord);
                        break;
                    }
                }
            }
            return expandingCoords;
        }

        /// <summary>
        /// Unsubscribes before completing, so later expansions by the same container do not
        /// complete this task again.
        /// </summary>
        public void OnWildsExpanded()
        {
            expandingWildContainerPM.WildsExpanded -= OnWildsExpanded;
            Complete();
        }
    }
}
