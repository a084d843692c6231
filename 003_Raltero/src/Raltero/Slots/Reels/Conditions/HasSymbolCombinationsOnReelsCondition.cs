/*
 * Delegates entirely to SymbolCombinationHelper.HasSymbolCombinationOnReels. On each isMet call it
 * passes the configured combination string and the Is Win flag unchanged. How the string is read,
 * and what the flag changes, are decided by that helper, not here.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Utils;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.Reels.Conditions
{
    [SPKCondition("HasSymbolCombinationsOnReels")]
    [SPKParameter("Symbol Combinations", typeof(string), Index = 0)]
    [SPKParameter("Is Win", typeof(bool), Index = 1)]
    public class HasSymbolCombinationsOnReelsCondition : ICondition
    {
        private readonly string _symbolCombinations;
        private readonly bool _isWin;
        private readonly SymbolCombinationHelper _symbolCombinationHelper;

        public HasSymbolCombinationsOnReelsCondition(string symbolCombinations,  bool isWin, SymbolCombinationHelper symbolCombinationHelper)
        {
            _symbolCombinations = symbolCombinations;
            _isWin = isWin;
            _symbolCombinationHelper = symbolCombinationHelper;
        }

        public bool isMet()
        {
            return _symbolCombinationHelper.HasSymbolCombinationOnReels(_symbolCombinations, _isWin);
        }
    }
}
