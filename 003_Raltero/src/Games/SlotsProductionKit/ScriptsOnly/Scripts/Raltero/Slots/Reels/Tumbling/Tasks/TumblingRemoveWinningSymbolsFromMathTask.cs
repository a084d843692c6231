/*
 * Task given the reels model plus win and spin data providers. Execute reads the current spin's
 * reel stops and the list of winning coordinates from those providers.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Reels.Tumbling.Tasks {
    [SPKTask("TumblingRemoveWinningSymbolsFromMath")]
    public class TumblingRemoveWinningSymbolsFromMathTask : AbstractTask {
        private IReelsModel _reelsModel;
        private IWinDataProvider _winDataProvider;
        private ISpinDataProvider _spinDataProvider;

        public TumblingRemoveWinningSymbolsFromMathTask(IReelsModel reelsModel,
                                                        IWinDataProvider winDataProvider,
                                                        ISpinDataProvider spinDataProvider) {
            _reelsModel = reelsModel;
            _winDataProvider = winDataProvider;
            _spinDataProvider = spinDataProvider;
        }

        public override void Execute() {
            // Stops come from the provider's CurrentSpinResult rather than from GetReelStops,
            // which the other reel tasks use.
            var currentReelStops = _spinDataProvider.CurrentSpinResult.ReelStops;
            var winCoordinates = _winDataProvider.GetWinningCoordinates();
        }
    }
}
