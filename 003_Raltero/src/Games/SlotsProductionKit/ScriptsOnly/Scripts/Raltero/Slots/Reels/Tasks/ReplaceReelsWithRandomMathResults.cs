/*
 * For random-math-model games, writes the spin's reel grid directly onto the reel strips. Grid row
 * r of a reel goes to strip position stop + r, and empty grid cells get the configured replacement
 * symbol. Optional padding fills the positions after each written column, and optional replacement
 * covers the tail of each strip. The reels state is saved first, then Complete runs synchronously.
 */
using System;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MathModel;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Reels.Tasks {
    [SPKTask("ReplaceReelsWithRandomMathResults", Description = "For games with Random math model will replace reels with spin data grid results" +
                                                                " on reel stops 0-0-0-0-0")]
    [SPKParameter("ReplaceSurrandingSymbolsWith", typeof(string), Index = 0)]
    [SPKParameter("NumberOfSymbolsToReplace", typeof(int), Index = 1)]
    [SPKParameter("ShouldReplacePreviousSymbols", typeof(bool), Index = 2)]
    [SPKParameter("ShouldReplaceFollowingSymbols", typeof(bool), Index = 3)]
    public class ReplaceReelsWithRandomMathResults : AbstractTask {
        private readonly IReelsModel _reelsModel;
        private readonly ISpinDataProvider _spinDataProvider;
        /// <summary>
        /// Injected as optional, so it is null in games without a random math model; Execute checks
        /// that before touching any reels.
        /// </summary>
        private readonly RandomMathModelConfigVO _randomMathModelConfigVO;

        /// <summary>
        /// Used both for null grid cells and for every padding position written by the helper
        /// methods.
        /// </summary>
        private string _symbolIdToReplaceWith;
        private int _numberOfSymbolsToReplace;
        private bool _shouldReplacePreviousSymbols;
        private bool _shouldReplaceFollowingSymbols;

        public ReplaceReelsWithRandomMathResults(IReelsModel reelsModel, ISpinDataProvider spinDataProvider, [InjectOptional] RandomMathModelConfigVO randomMathModelConfigVo,string symbolIdToReplaceWith, int numberOfSymbolsToReplace, bool shouldReplacePreviousSymbols, bool shouldReplaceFollowingSymbols){
            _reelsModel = reelsModel;
            _spinDataProvider = spinDataProvider;
            _randomMathModelConfigVO = randomMathModelConfigVo;

            _symbolIdToReplaceWith = symbolIdToReplaceWith;
            _numberOfSymbolsToReplace = numberOfSymbolsToReplace;
            _shouldReplacePreviousSymbols = shouldReplacePreviousSymbols;
            _shouldReplaceFollowingSymbols = shouldReplaceFollowingSymbols;
        }

        public override void Execute() {
            // Throwing here stops the sequence before the reels model has been saved or changed.
            if (_randomMathModelConfigVO == null) {
                throw new Exception("The task ReplaceReelsWithRandomMathResults should only be executed for Random Math Model games");
            }

            // Saves the model before any replacement, the same call SaveReelsStateTask makes.
            _reelsModel.SaveReelsState();

            var spinResults = _spinDataProvider.GetReelGridSymbols();
            var currentReelStops = _spinDataProvider.GetReelStops();

            for (int index = 0; index < spinResults.Count; index++) {
                // Declared outside the loop so its final value is still available to the padding
                // step after the loop ends.
                int symbolNumber;
                for (symbolNumber = 0; symbolNumber < spinResults[index].Count; symbolNumber++) {
                    // With stop 0 and column [A, null, B], positions 0, 1 and 2 receive A, the
                    // replacement symbol, and B.
                    var symbolIndex = symbolNumber + currentReelStops[index];
                    var resultSpin = spinResults[index][symbolNumber];
                    if (resultSpin != null) {
                        _reelsModel.ReplaceSymbolInReel(index, symbolIndex, resultSpin);
                    }
                    else {
                        _reelsModel.ReplaceSymbolInReel(index, symbolIndex, _symbolIdToReplaceWith);
                    }
                }

                if (_shouldReplaceFollowingSymbols) {
                    // symbolNumber here equals the column length, which is relative to the grid.
                    // The padding symbols are written starting from that index, not from the
                    // stop.
                    ReplaceFollowingSymbolsOfReelsModel(symbolNumber, index);
                }
            }
            

            if (_shouldReplacePreviousSymbols) {
                ReplaceLastSymbolsOfReelsModel();
            }

            Complete();
        }
        
        /// <summary>
        /// Writes _numberOfSymbolsToReplace positions starting at symbolIndex; with a column of 3
        /// and a count of 2, positions 3 and 4 are replaced.
        /// </summary>
        private void ReplaceFollowingSymbolsOfReelsModel(int symbolIndex, int reelNumber) {
            for (int number = symbolIndex; number < symbolIndex + _numberOfSymbolsToReplace; number++) {
                _reelsModel.ReplaceSymbolInReel(reelNumber, number, _symbolIdToReplaceWith);
            }
        }

        private void ReplaceLastSymbolsOfReelsModel() {
            for (int reel = 0; reel < _reelsModel.GetNumberOfReels(); reel++) {
                for (int symbolNumber = 0; symbolNumber < _reelsModel.GetNumberOfSymbolsOnReel(reel); symbolNumber++) {
                    // Only the last NumberOfSymbolsToReplace-1 positions match. Example: with five
                    // on a reel of 20 symbols, indices 16 to 19 are replaced.
                    if (symbolNumber > _reelsModel.GetNumberOfSymbolsOnReel(reel) - _numberOfSymbolsToReplace) {
                        _reelsModel.ReplaceSymbolInReel(reel, symbolNumber, _symbolIdToReplaceWith);
                    }
                }
            }
        }
    }
}
