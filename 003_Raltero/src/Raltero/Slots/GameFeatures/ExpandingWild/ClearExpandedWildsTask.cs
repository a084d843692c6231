/*
 * Two tasks drive the expanding-wild container: one clears all expanded wilds and finishes at
 * once, the other starts expansion for every visible wild and finishes when the container raises
 * WildsExpanded. Both receive their dependencies through Zenject method injection before Execute
 * runs.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Symbols;
using Zenject;

namespace Raltero.Slots.GameFeatures.ExpandingWild
{
    [SPKTask("ClearExpandedWilds")]
    public class ClearExpandedWildsTask : AbstractTask
    {
        
        private IExpandingWildContainerPM expandingWildContainerPM;

        [Inject]
        public void OnPostInject(IExpandingWildContainerPM wildContainerPM)
        {
            expandingWildContainerPM = wildContainerPM;
        }
        public override void Execute()
        {
            // Completes synchronously right after the clear; there is nothing to wait for.
            expandingWildContainerPM.ClearAllExpandingWilds();
            Complete();
        }

    }

    public class ExpandAllWildsTask : AbstractTask
    {
        private IExpandingWildContainerPM expandingWildsPM;
        private IVisibleStoppedTilesModel visibleTilesM;
        private ISymbolIDProvider availableSymbols;

        [Inject]
        public void Init(
            IExpandingWildContainerPM expandingWildsPM,
            IVisibleStoppedTilesModel visibleTilesModel,
            ISymbolIDProvider availableSymbols)
        {
            this.expandingWildsPM = expandingWildsPM;
            visibleTilesM = visibleTilesModel;
            this.availableSymbols = availableSymbols;
        }

        public override void Execute()
        {
            // The wild ID comes from the symbol provider here, not from ExpandingWildVO as in the
            // Christmas task.
            var wildTilesCoords = visibleTilesM.GetCoordsForTilesWithSymbolID(availableSymbols.GetWildSymbolID());
            if (wildTilesCoords.Count > 0)
            {
                // Subscribing before the expansion starts matters, because the container raises
                // WildsExpanded synchronously when no reel is new. The handler removes itself once raised.
                expandingWildsPM.WildsExpanded += OnWildsExpanded;
                expandingWildsPM.ExpandWildsAtReelGridCoords(wildTilesCoords);
            }
            else
            {
                // With no visible wilds the container is never called, so the task finishes
                // immediately.
                Complete();
            }
        }

        private void OnWildsExpanded()
        {
            // Unsubscribing first keeps a later WildsExpanded from completing this task a second
            // time.
            expandingWildsPM.WildsExpanded -= OnWildsExpanded;
            Complete();
        }
    }
}
