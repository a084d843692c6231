/*
 * Finds runs of identical adjacent symbols on each reel strip, with the strip treated as circular,
 * and replaces each run with the symbol configured for its ID and length. A run is measured up to
 * the configured maximum for its ID. Its positions are rewritten only when the replacement ID
 * differs from the original. Scanning then resumes after the run. Completes synchronously.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Data;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Reels.Tasks {
    [SPKTask("SubstituteReelSymbolsWithStackedSymbols", Description = "Will modify the Reels Model so for every configured symbol in the stacked " +
                                                   "symbols configuration will replace them with the configured symbol.")]
    public class SubstituteSymbolsWithStackedSymbolsTask : AbstractTask {
        private IReelsModel _reelsModel;
        private StackedSymbolsConfigurationVO _config;

        public SubstituteSymbolsWithStackedSymbolsTask(IReelsModel reelsModel, StackedSymbolsConfigurationVO stackedSymbolsConfigurationVo) {
            _reelsModel = reelsModel;
            _config = stackedSymbolsConfigurationVo;
        }

        public override void Execute() {
            for (int reels = 0; reels < _reelsModel.GetNumberOfReels(); reels++) {
                int numberOfSymbols = _reelsModel.GetNumberOfSymbolsOnReel(reels);

                for (int symbol = 0; symbol < numberOfSymbols; symbol++) {
                    string id = _reelsModel.GetSymbolOnReel(reels, symbol);
                    int symbolsAfter = WrapIndex(symbol + 1, numberOfSymbols);
                    string idAfter = _reelsModel.GetSymbolOnReel(reels, symbolsAfter);

                    if (id == idAfter) {
                        // There are at least 2 symbols of the same ID before wrapping
                        int stackCount = 1;

                        // Grows the run until the next symbol differs or the cap from
                        // GetMaxNumberOfStackForId is reached. On strip [A,A,A,B] with a cap of 4,
                        // starting at 0 the run stops at 3 when B is met. A cap of 1 or less
                        // leaves the run at 1.
                        while (idAfter == id) {
                            int maximumSymbols = _config.GetMaxNumberOfStackForId(id);
                            if (stackCount >= maximumSymbols) {
                                break;
                            }

                            stackCount++;
                            idAfter = _reelsModel.GetSymbolOnReel(reels, WrapIndex(symbol + stackCount, numberOfSymbols));
                        }

                        string replacementId = _config.GetReplacement(id, stackCount);

                        // Indices wrap, so a run near the end of the strip can continue into index
                        // 0 and rewrite positions already scanned.
                        for (int i = 0; i < stackCount; i++) {
                            if (id != replacementId) {
                                int wrappedIndex = WrapIndex(symbol + i, numberOfSymbols);
                                _reelsModel.ReplaceSymbolInReel(reels, wrappedIndex, replacementId);
                            }
                        }

                        // Moves to the run's last index; the loop's increment then starts the next
                        // scan just past it. For a run of 3 from 0, scanning resumes at 3.
                        symbol += stackCount - 1;
                    }
                }
            }

            Complete();
        }

        /// <summary>
        /// C# % keeps the sign of the dividend, so -1 % 5 is -1; adding the length turns that into
        /// 4. A zero-length reel never reaches here because its loop does not run.
        /// </summary>
        private int WrapIndex(int index, int numberOfSymbols) {
            int remainder = index % numberOfSymbols;
            if (remainder < 0) {
                remainder += numberOfSymbols;
            }

            return remainder;
        }
    }
}
