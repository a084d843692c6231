/*
 * Sequence condition that counts how often a symbol has landed on the leading reels of the current
 * spin grid and compares the count with a threshold.
 */
namespace Raltero.Slots.Wof10x.Reels.Conditions
{
    using System.Linq;
    using GameStates.SerializableConfig;
    using global::Raltero.Slots.GameWin;
    using Sequences.Conditions;
    using global::Raltero.Slots.Services.Providers;
    using UnityEngine;

    [SPKCondition("Wof10xHasSymbolAppearancesOnReelsSoFar", false)]
    [SPKParameter("Symbol", typeof(string), Index = 0)]
    [SPKParameter("Reel", typeof(int), Index = 1)]
    [SPKParameter("Number of appearances", typeof(int), Index = 2)]
    public class Wof2x4xHasSymbolAppearancesOnReelsSoFarCondition : ICondition
    {
        private readonly int _reel;
        private readonly string _symbol;
        private readonly int _appearances;
        private readonly ISpinDataProvider _spinDataProvider;

        public Wof2x4xHasSymbolAppearancesOnReelsSoFarCondition(string symbol, int reel, int appearances, ISpinDataProvider spinDataProvider)
        {
            _reel = reel;
            _symbol = symbol;
            _appearances = appearances;
            _spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            var numberOfSymbolAppearances = 0;

            // Reel is an exclusive count: reel 3 checks reels 0, 1 and 2. With reel 0 nothing is
            // counted, so the condition holds only when the threshold is 0 or less.
            for (var i = 0; i < _reel; i++)
            {
                // Symbols are compared by exact, case-sensitive string equality.
                numberOfSymbolAppearances += _spinDataProvider.GetReelGridSymbols()[i].Where(symbol => symbol == _symbol).Count();
            }

            // For example, two matches on reel 0 and one on reel 1 meet a threshold of 3.
            return numberOfSymbolAppearances >= _appearances;
        }
    }
}
