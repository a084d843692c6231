/*
 * Passes when at least one win line from the win data provider has symbols that fit a per-reel
 * pattern string. The constructor parses the pattern into per-reel token arrays with
 * SymbolCombinationParser. isMet maps each win line to its coordinates, and CheckIfShouldPass
 * tests each coordinate's grid symbol against the tokens for that coordinate's reel. Only
 * positions listed in a win's coordinates are tested, so reels the win does not reach are never
 * looked at.
 */
using System;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Symbols;
using Zenject;

namespace Raltero.Slots.Reels.Conditions
{
    [SPKCondition("HasSymbolCombinationOnWin", Description = "Use , to separate symbols (OR)." +
                                                              "Use - to separate reels" +
                                                              "Use ! to negate symbols" +
                                                              "Use * to match any symbol" +
                                                              "Use # to match any symbol but blanks" +
                                                              "Example: S,J-A-!B-#-*")]
    [SPKParameter("Combination", typeof(string))]
    public class HasSymbolCombinationOnWinCondition : ICondition
    {
        private ISpinDataProvider _spinDataProvider;
        private IWinDataProvider _winDataProvider;
        private GameSymbolsSet _gameSymbolsSet;
        private string[][] _symbolsCombinations;

        public HasSymbolCombinationOnWinCondition(string combination,
            ISpinDataProvider spinDataProvider,
            IWinDataProvider winDataProvider,
            GameSymbolsSet gameSymbolsSet)
        {
            _spinDataProvider = spinDataProvider;
            _winDataProvider = winDataProvider;
            _gameSymbolsSet = gameSymbolsSet;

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
            // With no wins, the method returns false before reading any win lines.
            if (_winDataProvider.GetWinLineCount() <= 0)
            {
                return false;
            }

            // Any stops at the first win whose coordinates all pass.
            return _winDataProvider.GetWinLines().Select((winLine) => winLine.WinCoordinates)
                .Any((coords) => CheckIfShouldPass(coords));
        }

        /// <summary>
        /// Each coordinate's x is the reel index and y is the row, truncated to int by the casts. x
        /// also selects the token array, so the pattern needs an entry for every reel that a win
        /// reaches.
        /// </summary>
        private bool CheckIfShouldPass(UnityEngine.Vector2[] coords)
        {
            foreach (var coord in coords)
            {
                bool match = false;
                var symbolName = _spinDataProvider.GetReelGridSymbols()[(int) coord.x][(int) coord.y];

                // When the reel has negated tokens, a symbol equal to any of them fails the whole
                // win, and the reel's other tokens are ignored. For example, with [!B], symbol A
                // matches and symbol B returns false.
                if (_symbolsCombinations[(int) coord.x].Any((symbol) => SymbolCombinationParser.IsNot(symbol)))
                {
                    var negatedSymbols = _symbolsCombinations[(int) coord.x]
                        .Where((symbol) => SymbolCombinationParser.IsNot(symbol)).ToArray();
                    foreach (var negatedSymbol in negatedSymbols)
                    {
                        if (symbolName.Equals(SymbolCombinationParser.RemoveNot(negatedSymbol)))
                        {
                            return false;
                        }

                        // match is set after each negated token that the symbol does not equal.
                        // The loop ends normally only when no negated token equals the symbol.
                        match = true;
                    }
                }
                else if (_symbolsCombinations[(int) coord.x].Contains("*"))
                {
                    match = true;
                }
                else if (_symbolsCombinations[(int) coord.x].Contains("#") &&
                         _gameSymbolsSet.SymbolsMap[symbolName].Value > 0)
                {
                    match = true;
                }
                else if (_symbolsCombinations[(int) coord.x].Contains(symbolName))
                {
                    match = true;
                }

                // An unmatched coordinate fails the win. true needs every coordinate to match, so
                // an empty coordinate array passes.
                if (!match)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
