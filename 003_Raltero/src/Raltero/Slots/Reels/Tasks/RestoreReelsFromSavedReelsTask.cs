/*
 * Moves the reels to the stops stored in the saved spin result through the spin scheduler, then
 * completes. When the ShouldRebuildVisibleTiles flag is set, it also rebuilds the tiles model from
 * those same stops before completing.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GlobalValues;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("RestoreReelsFromSavedReels")]
    [SPKParameter("ShouldRebuildVisibleTiles", typeof(bool))]
    public class RestoreReelsFromSavedReelsTask : AbstractTask
    {
        private ISpinScheduler spinScheduler;
        private ISpinDataProvider spinDataProvider;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private bool _shouldRebuildVisibleTiles;

        [Zenject.Inject]
        public void Init(ISpinScheduler spinScheduler,
            ISpinDataProvider spinDataProvider,
            bool shouldRebuildVisibleTiles=false)
        {
            this.spinScheduler = spinScheduler;
            this.spinDataProvider = spinDataProvider;
            // The flag defaults to false, so the tiles model is rebuilt only when true is passed
            // in.
            _shouldRebuildVisibleTiles = shouldRebuildVisibleTiles;
        }

        public override void Execute()
        {
            spinScheduler.ForceReelStops(spinDataProvider.SavedSpinResult.ReelStops);
            // Forcing the stops comes first in both cases, and the rebuild, when requested, uses
            // the same saved stops.
            if (_shouldRebuildVisibleTiles)
            {
                spinScheduler.RestoreTilesModel(spinDataProvider.SavedSpinResult.ReelStops);
            }
            Complete();
        }
    }
}
