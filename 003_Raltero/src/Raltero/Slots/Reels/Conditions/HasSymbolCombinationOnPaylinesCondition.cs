/*
 * Passes when at least one payline's symbols, read from the current reel grid, fit a per-reel
 * pattern string. The constructor splits the pattern into one token array per reel through
 * SymbolCombinationParser. isMet walks the paylines, and CheckIfShouldPass tests each reel of a
 * line against that reel's tokens. The grid is fetched from the spin data provider on every reel
 * check, so results follow the current spin.
 */
using System;
using System.Linq;
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Symbols;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Reels.Conditions
{
    [SPKCondition("HasSymbolCombinationOnPaylines", Description = "Use , to separate symbols (OR)." +
                                                                  "Use - to separate reels" +
                                                                  "Use ! to negate symbols" +
                                                                  "Use * to match any symbol" +
                                                                  "Use # to match any symbol but blanks" +
                                                                  "Example: S,J-A-!B-#-*")]
    [SPKParameter("Combination", typeof(string))]
    public class HasSymbolCombinationOnPaylinesCondition : ICondition
    {
        private ISpinDataProvider _spinDataProvider;
        private IPaylinesModel _paylinesModel;
        private GameSymbolsSet _gameSymbolsSet;
        /// <summary>
        /// Number of reels checked on each payline. Both the payline array and the parsed pattern
        /// need at least this many entries, or indexing throws.
        /// </summary>
        private int _numberOfReels;
        private string[][] _symbolsCombinations;

        public HasSymbolCombinationOnPaylinesCondition(string combination,
            ISpinDataProvider spinDataProvider,
            IPaylinesModel paylinesModel,
            GameSymbolsSet gameSymbolsSet,
            [Inject(Id = "NumberOfReels")] int numberOfReels)
        {
            _spinDataProvider = spinDataProvider;
            _paylinesModel = paylinesModel;
            _gameSymbolsSet = gameSymbolsSet;
            _numberOfReels = numberOfReels;

            // Builds one token array per reel in pattern order, as split by
            // SymbolCombinationParser. With the example "S,J-A-!B-#-*", reel 0 takes the tokens
            // from "S,J", reel 2 those from "!B", and so on.
            var combinationsPerReel = SymbolCombinationParser.GetCombinationsPerReel(combination);
            _symbolsCombinations = new string[combinationsPerReel.Length][];
            for (int i = 0; i < combinationsPerReel.Length; i++)
            {
                var symbolsPerCombination = SymbolCombinationParser.GetSymbolsPerCombination(combinationsPerReel[i]);
                _symbolsCombinations[i] = symbolsPerCombination;
            }
        }

        public bool isMet()
        {
            // Any stops at the first payline that passes. With no paylines the result is false.
            return _paylinesModel.Paylines.Any(payline => CheckIfShouldPass(payline));
        }

        private bool CheckIfShouldPass(int[] payline)
        {
            for (var reelIdx = 0; reelIdx < _numberOfReels; reelIdx++)
            {
                bool match = false;
                // payline[reelIdx] is the row on that reel, so a payline holds one row index per
                // reel.
                var symbolName = _spinDataProvider.GetReelGridSymbols()[reelIdx][payline[reelIdx]];

                // Negation takes precedence. If a reel has any ! token, only its negated tokens
                // are consulted and every other token on that reel is ignored. For example, with
                // tokens [!B, !C], a B or C fails the whole payline at once, while any other
                // symbol matches.
                if (_symbolsCombinations[reelIdx].Any((symbol) => SymbolCombinationParser.IsNot(symbol)))
                {
                    var negatedSymbols = _symbolsCombinations[reelIdx]
                        .Where((symbol) => SymbolCombinationParser.IsNot(symbol)).ToArray();
                    foreach (var negatedSymbol in negatedSymbols)
                    {
                        if (symbolName.Equals(SymbolCombinationParser.RemoveNot(negatedSymbol)))
                        {
                            return false;
                        }
                    }

                    match = true;
                }
                else if (_symbolsCombinations[reelIdx].Contains("*"))
                {
                    match = true;
                }
                else if (_symbolsCombinations[reelIdx].Contains("#") &&
                         _gameSymbolsSet.SymbolsMap[symbolName].Value > 0)
                {
                    match = true;
                }
                else if (_symbolsCombinations[reelIdx].Contains(symbolName))
                {
                    match = true;
                }

                // A reel that no rule matched fails the line. true is returned only after every
                // reel up to the reel count has matched.
                if (!match)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
