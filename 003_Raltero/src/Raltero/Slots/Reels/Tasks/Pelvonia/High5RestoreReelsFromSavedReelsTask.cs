/*
 * Puts the reels back to a saved spin result in one synchronous step. It makes the saved result
 * current and sets reel replacements built from the High5 symbols model and the saved
 * replacements. It then forces the reels to the saved stops, rebuilds the tiles model for those
 * stops and clears substitution symbols. Every value applied comes from SavedSpinResult.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.MathModel.Pelvonia;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Helpers;
using Zenject;

namespace Raltero.Slots.Reels.Tasks.Pelvonia
{
    [SPKTask("High5RestoreReelsFromSavedReels")]
    public class High5RestoreReelsFromSavedReelsTask : AbstractTask
    {
        private IHigh5SymbolsModel high5SymbolsModel;
        private ISpinScheduler spinScheduler;
        private ISpinDataProvider spinDataProvider;
        private IReelsReplacementModel reelReplacementModel;

        [Inject]
        public void Init(IHigh5SymbolsModel high5SymbolsModel,  ISpinScheduler spinScheduler, ISpinDataProvider spinDataProvider, IReelsReplacementModel reelReplacementModel)
        {
            this.high5SymbolsModel = high5SymbolsModel;
            this.spinScheduler = spinScheduler;
            this.spinDataProvider = spinDataProvider;
            this.reelReplacementModel = reelReplacementModel;
        }

        public override void Execute()
        {
            spinDataProvider.RestoreSpinResultToSaved();

            reelReplacementModel.SetReelReplacements(High5ReplacementHelper.GetReelReplacements(high5SymbolsModel, spinDataProvider.SavedSpinResult.ReelReplacements));
            
            spinScheduler.ForceReelStops(spinDataProvider.SavedSpinResult.ReelStops);

            spinScheduler.RestoreTilesModel(spinDataProvider.SavedSpinResult.ReelStops);
            
            reelReplacementModel.ClearSubstitutionSymbols();

            // Completes in the same call as Execute; nothing here waits for reel animation.
            Complete();
        }
    }
}
