/*
 * Passes every symbol on every reel strip through RandomMathModelSymbolIDModifier, together with
 * its reel index, and writes the result back at the same position. It then completes
 * synchronously.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Symbols;
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Reels.Tasks {
    [SPKTask("RandomizeReelsModel")]
    public class RandomizeReelsModelTask : AbstractTask {
        private IReelsModel _reelsModel;
        private RandomMathModelSymbolIDModifier _symbolModifier;

        public RandomizeReelsModelTask(IReelsModel reelsModel,
                                       RandomMathModelSymbolIDModifier symbolModifier) {
            _reelsModel = reelsModel;
            _symbolModifier = symbolModifier;
        }

        public override void Execute() {
            // Reel and strip lengths are re-read on every pass, so the loops follow the model's
            // current sizes.
            for (int reel = 0; reel < _reelsModel.GetNumberOfReels(); reel++) {
                for (int symbolNumber = 0; symbolNumber < _reelsModel.GetNumberOfSymbolsOnReel(reel); symbolNumber++) {
                    string symbol = _reelsModel.GetSymbolOnReel(reel, symbolNumber);

                    symbol = _symbolModifier.ModifySymbolID(symbol, reel);

                    _reelsModel.ReplaceSymbolInReel(reel, symbolNumber, symbol);
                }
            }

            Complete();
        }
    }
}
