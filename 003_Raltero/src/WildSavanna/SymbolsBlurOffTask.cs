/*
 * Turns off blur for the symbols of one reel, and after the last reel also clears the provider's
 * blur flag.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;

namespace WildSavanna
{
    [SPKParameter("Reel index", typeof(int), Index = 0)]
    [SPKTask("SymbolsBlurOffTask")]
    public class SymbolsBlurOffTask : AbstractTask
    {
        private readonly int _reelIndex;
        private readonly IReelsModel _reelsModel;
        private readonly ISymbolsProvider _symbolsProvider;

        public SymbolsBlurOffTask(int reelIndex, IReelsModel reelsModel, ISymbolsProvider symbolsProvider)
        {
            _reelIndex = reelIndex;
            _reelsModel = reelsModel;
            _symbolsProvider = symbolsProvider;
        }

        public override void Execute()
        {
            _symbolsProvider.GetSymbolsOnReel(_reelIndex).ForEach(symbol => symbol.SetBlurEnabled(false));

            // Only the last reel clears BlurOn, so symbols that register with the provider while
            // earlier reels are still stopping keep starting blurred.
            if (_reelIndex == _reelsModel.GetNumberOfReels() - 1)
                _symbolsProvider.BlurOn = false;

            Complete();
        }
    }
}
