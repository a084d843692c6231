/*
 * A sequence condition that counts how often a symbol appears in the current spin grid on the
 * reels before a given reel index. The condition is met once that count reaches a threshold.
 */
using System;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.WofClassic.Services.SpinService.Tasks;

namespace Raltero.Slots.WofClassic.Reels.Conditions
{
    [SPKCondition("HasSymbolAppearancesOnReelsSoFar", false)]
    [SPKParameter("Symbol", typeof(string), Index = 0)]
    [SPKParameter("Reel", typeof(int), Index = 1)]
    [SPKParameter("Number of appearances", typeof(int), Index = 2)]
    public class HasSymbolAppearancesOnReelsSoFarCondition : ICondition
    {
        private readonly int _reel;
        private readonly string _symbol;
        private readonly int _appearances;
        private readonly ISpinDataProvider _spinDataProvider;

        public HasSymbolAppearancesOnReelsSoFarCondition(string symbol, int reel, int appearances, ISpinDataProvider spinDataProvider)
        {
            _reel = reel;
            _symbol = symbol;
            _appearances = appearances;
            _spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            int totalSymbolsSoFar = 0;
            // Only reels 0 to _reel-1 are counted. With reel 3 and appearances 2, one match on
            // reel 0 plus one on reel 2 meets the condition, while matches on reel 3 are ignored.
            // With reel 0 nothing is counted, so the condition holds only when appearances is 0 or
            // less.
            for (int reelIndex = 0; reelIndex < _reel; reelIndex++)
            {
                // The grid is fetched again for each reel, and symbols are matched by exact string
                // equality.
                totalSymbolsSoFar += _spinDataProvider.GetReelGridSymbols()[reelIndex].Where(symbol => symbol == _symbol).Count();
            }
            return totalSymbolsSoFar >= _appearances;
        }
    }
}
