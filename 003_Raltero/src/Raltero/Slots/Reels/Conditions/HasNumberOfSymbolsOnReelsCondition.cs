/*
 * Counts how many times one symbol appears in the current reel grid across a configured set of
 * reels. It then compares that count with a configured number using equal, less-than or
 * greater-than. The reel list is parsed once in the constructor. Each isMet call reads the grid
 * fresh from the spin data provider, so the result follows whichever spin is current when it is
 * called.
 */
using System;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Reels.Conditions
{
    [SPKCondition("HasNumberOfSymbolsOnReels")]
    [SPKParameter("Operator", typeof(HasNumberOfSymbolsOnReelsCondition.OperatorType), Index = 0)]
    [SPKParameter("Number", typeof(int), Index = 1)]
    [SPKParameter("Only count a maximum of ONE matching symbol per reel", typeof(bool), Index = 2)]
    [SPKParameter("Symbol", typeof(string), Index = 3)]
    [SPKParameter("Reels", typeof(string), Index = 4)]
    [System.ComponentModel.Description("comma separated list of reel indexes")]
    public class HasNumberOfSymbolsOnReelsCondition : ICondition
    {
        /// <summary>
        /// The comparison in isMet is "count OP number", with the counted total on the left.
        /// </summary>
        public enum OperatorType
        {
            EqualTo,
            LessThan,
            GreaterThan,
        }

        private readonly OperatorType _operatorType;
        private readonly int _number;
        private readonly bool _onePerReel;
        private readonly int[] _reels;
        private readonly string _symbol;
        private readonly ISpinDataProvider _spinDataProvider;

        public HasNumberOfSymbolsOnReelsCondition(OperatorType operatorType,
            int number, bool onePerReel, string symbol, string reels,
            ISpinDataProvider spinDataProvider)
        {
            // Parses the comma separated reel indexes, so "0,2,4" gives [0, 2, 4]. int.Parse
            // throws on an empty or non-numeric entry, so a bad list fails at construction.
            // Duplicates are kept, so a reel listed twice is counted twice.
            _reels = reels.Split(',').Select(c => int.Parse(c)).ToArray();
            _symbol = symbol;
            _number = number;
            _onePerReel = onePerReel;
            _operatorType = operatorType;
            _spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            int numberFound = 0;

            var grid = _spinDataProvider.GetReelGridSymbols();

            foreach (var reelIndex in _reels)
            {
                // Symbols are compared by exact string equality. Every listed index must exist in
                // the grid, or the lookup throws.
                foreach (var reelSymbol in grid[reelIndex])
                {
                    if (reelSymbol == _symbol)
                    {
                        numberFound++;
                        // With one-per-reel set, the break leaves a reel at its first match, so
                        // the count can never exceed the number of listed reels. For example, a
                        // reel [A, X, A] adds 2 normally and 1 with the flag.
                        if (_onePerReel)
                        {
                            break;
                        }
                    }
                }
            }

            switch (_operatorType)
            {
                case OperatorType.EqualTo:
                    return numberFound == _number;

                case OperatorType.LessThan:
                    return numberFound < _number;

                case OperatorType.GreaterThan:
                    return numberFound > _number;

                // Reached only by an OperatorType value outside the three named members, such as a
                // cast integer.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
