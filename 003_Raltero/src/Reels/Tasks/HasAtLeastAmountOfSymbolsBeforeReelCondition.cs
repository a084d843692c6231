/*
 * Sequence condition that counts how often a symbol appears on the reels before a given reel, and
 * is met when that count reaches the configured amount.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Reels.Tasks
{
    [SPKCondition("HasAtLeastAmountOfSymbolsBeforReel", Description = "Will met if there is a specified amount of symbols of a type before a particular reel.")]
    [SPKParameter("Reel", typeof(int), Index = 0)]
    [SPKParameter("Amount", typeof(int), Index = 1)]
    [SPKParameter("Symbol", typeof(string), Index = 2)]
    public class HasAtLeastAmountOfSymbolsBeforeReelCondition : ICondition
    {
        private readonly int _reel;
        private readonly int _amount;
        private readonly string _symbol;
        private readonly ISpinDataProvider _spinDataProvider;
        
        public HasAtLeastAmountOfSymbolsBeforeReelCondition(int reel, int amount, string symbol, ISpinDataProvider spinDataProvider)
        {
            _reel = reel;
            _amount = amount;
            _symbol = symbol;
            _spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            // Only reels 0 to _reel - 1 are counted, so the given reel is excluded and a _reel of
            // 0 counts nothing. For example, reel 3 and amount 2 with per-reel matches of 1, 0 and
            // 2 give a count of 3, so the condition is met.
            var count = _spinDataProvider.GetReelGridSymbols().GetRange(0, _reel)
                .Select(x => x.Count(y => y == _symbol)).Aggregate(0, (x, y) => x + y);

            return count >= _amount;
        }
    }
}
