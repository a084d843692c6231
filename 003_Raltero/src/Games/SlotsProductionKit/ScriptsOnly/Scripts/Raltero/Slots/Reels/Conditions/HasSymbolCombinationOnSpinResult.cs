/*
 * Condition that tests the current spin's reel grid against a combination string.
 * SymbolCombinationParser splits the string into one group per reel, in reel order, and each group
 * into alternative symbols. The condition holds when every group has at least one alternative that
 * passes on its reel. If the parser yields groups [S,J] and [!B], reel 0 must contain S or J, and
 * reel 1 must not contain B. Reels beyond the last group are not checked, and a string that yields
 * no groups makes All return true.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Reels.Conditions {
    [SPKCondition("HasSymbolCombinationInSpinResult",false, Description = "Use , to separate symbols (OR)." + 
                                                                          "Use - to separate reels" +
                                                                          "Use ! to negate symbols" +
                                                                          "Use * to match any symbol" +
                                                                          "Use # to match any symbol but blanks" +
                                                                          "Example: S,J-A-!B-#-*")]
    [SPKParameter("Combination",typeof(string))]
    public class HasSymbolCombinationOnSpinResult : ICondition {
        private ISpinDataProvider _spinDataProvider;
        private string _combination;

        public HasSymbolCombinationOnSpinResult(ISpinDataProvider spinDataProvider, string combination) {
            _spinDataProvider = spinDataProvider;
            _combination = combination;
        }

        public bool isMet() {
            return SymbolCombinationParser.GetCombinationsPerReel(_combination)
                                          .Select((symbolCombination,index) => new { symbolCombination, index })
                                          .All(x => SymbolCombinationParser.GetSymbolsPerCombination(x.symbolCombination)
                                                                           .Any(symbol => CheckIfShouldPass(symbol, x.index))
                                              );
        }

        /// <summary>
        /// A negated symbol passes when its ID is absent from the reel. A wildcard passes outright.
        /// A plain symbol passes when it appears anywhere on the reel, in any row.
        /// </summary>
        private bool CheckIfShouldPass(string symbol, int index) {
            if (SymbolCombinationParser.IsNot(symbol)) {
                var notSymbolID = SymbolCombinationParser.RemoveNot(symbol);
                if (_spinDataProvider.GetReelGridSymbols()[index].Contains(notSymbolID)) {
                    return false;
                }
            }
            else if (SymbolCombinationParser.IsAny(symbol)) {
                return true;
            }
            else {
                if (!_spinDataProvider.GetReelGridSymbols()[index].Contains(symbol)) {
                    return false;
                }
            }

            return true;
        }
    }
}
