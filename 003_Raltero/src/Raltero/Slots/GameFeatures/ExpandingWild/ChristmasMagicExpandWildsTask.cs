/*
 * Waits for the expanding-wild container to finish an expansion rather than starting one itself.
 * Execute finds visible wild tiles by the configured wild symbol ID and, unless the expand-all
 * flag is set, keeps only those on reels holding a winning coordinate. If any remain it subscribes
 * to WildsExpanded and completes when that fires; otherwise, or when the flag is true, it
 * completes at once.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.ExpandingWild
{
    [SPKTask("ChristmasMagicExpandWilds", Description = "If boolean parameter is false then only wilds that part of the wins will be expanded." +
                                                        "Otherwise all visible wilds will be expanded.")]
    [SPKParameter("Expand all wilds", typeof(bool), Index = 0)]
    public class ChristmasMagicExpandWildsTask : AbstractTask
    {
        /// <summary>
        /// When true, Execute skips filtering and completes immediately without waiting.
        /// </summary>
        private bool expandAllWilds;
        private IExpandingWildContainerPM expandingWildsPM;
        private IVisibleStoppedTilesModel visibleTilesM;
        private IWinDataProvider winDataProvider;
        private ExpandingWildVO expandingWildVO;
        public ChristmasMagicExpandWildsTask(bool expandAllWilds, IExpandingWildContainerPM expandingWildsPM, IVisibleStoppedTilesModel visibleTilesM, IWinDataProvider winDataProvider, ExpandingWildVO expandingWildVO)
        {
            this.expandAllWilds = expandAllWilds;
            this.expandingWildsPM = expandingWildsPM;
            this.visibleTilesM = visibleTilesM;
            this.winDataProvider = winDataProvider;
            this.expandingWildVO = expandingWildVO;
        }

        public override void Execute()
        {
            List<Vector2> wildTilesCoords = visibleTilesM.GetCoordsForTilesWithSymbolID(expandingWildVO.wildSymbolID);
            if(!expandAllWilds)
            {
                // A wild counts as part of a win when any winning coordinate shares its reel
                // column, not its exact cell: a wild at (2,1) with wins at (2,0) and (3,0) is
                // kept.
                HashSet<int> winningReelOffsets = new HashSet<int>(winDataProvider.GetWinningCoordinates().Select(a => (int)a.x)); 
                // Iterating backwards lets RemoveAt drop entries without shifting the ones still
                // to be visited.
                for (int i = wildTilesCoords.Count - 1; i >= 0; i--)
                {
                    Vector2 coords = wildTilesCoords[i];
                    // if wild was not involved in a win, remove from list of tiles to create view for.
                    if (!winningReelOffsets.Contains((int)coords.x))
                    {
                        wildTilesCoords.RemoveAt(i);
                    }
                }
            }

            if (wildTilesCoords.Count > 0 && !expandAllWilds)
            {
                // The handler unsubscribes itself on the first WildsExpanded on the shared
                // container, so this task completes only once.
                expandingWildsPM.WildsExpanded += OnWildsExpanded;
            }
            else
            {
                Complete();
            }
        }

        private void OnWildsExpanded()
        {
            expandingWildsPM.WildsExpanded -= OnWildsExpanded;
            Complete();
        }
    }
}
