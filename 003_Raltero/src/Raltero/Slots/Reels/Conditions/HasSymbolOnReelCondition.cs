/*
 * Checks one reel of the current grid for the configured symbol, either anywhere on the reel or
 * across its whole stack.
 */
using System;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Reels.Conditions
{
    [SPKCondition("HasSymbolOnReel")]
    [SPKParameter("Symbol", typeof(string), Index = 0)]
    [SPKParameter("Reel", typeof(int), Index = 1)]
    [SPKParameter("Is whole stack", typeof(bool), Index = 2)]
    public class HasSymbolOnReelCondition : ICondition
    {
        private readonly int _reel;
        private readonly string _symbol;
        private readonly bool _isStack;
        private readonly ISpinDataProvider _spinDataProvider;

        public HasSymbolOnReelCondition(string symbol, int reel, bool isWholeStack,
            ISpinDataProvider spinDataProvider)
        {
            _reel = reel;
            _symbol = symbol;
            _isStack = isWholeStack;
            _spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            bool result = false;
            if (!_isStack)
            {
                // List Contains tests for exact equality with any entry on the reel.
                result = _spinDataProvider.GetReelGridSymbols()[_reel].Contains(_symbol);
            }
            else
            {
                // Whole-stack mode calls string Contains on each entry, so it passes when every
                // entry contains the symbol text as a substring. For example, symbol "W" passes
                // with entries "W" and "WW". An empty reel also passes, since TrueForAll on an
                // empty list is true.
                result = _spinDataProvider.GetReelGridSymbols()[_reel].TrueForAll((s) => s.Contains(_symbol));
            }

            return result;
        }
    }
}
