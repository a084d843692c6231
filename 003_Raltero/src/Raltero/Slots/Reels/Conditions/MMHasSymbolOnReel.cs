/*
 * Sequence condition that looks in the current spin's reel grid symbols, read from the spin data
 * provider, for a symbol on one reel, either anywhere on it or across its whole stack.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.Reels.Conditions
{
    [SPKCondition("MMHasSymbolOnReel", false)]
    [SPKParameter("Symbol", typeof(string), Index = 0)]
    [SPKParameter("Reel", typeof(int), Index = 1)]
    [SPKParameter("Is whole stack", typeof(bool), Index = 2)]
    public class MMHasSymbolOnReel : ICondition
    {
        private readonly int _reel;
        private readonly string _symbol;
        private readonly bool _isStack;
        private readonly ISpinDataProvider _spinDataProvider;

        public MMHasSymbolOnReel(string symbol, int reel, bool isWholeStack, ISpinDataProvider spinDataProvider)
        {
            this._reel = reel;
            this._symbol = symbol;
            this._isStack = isWholeStack;
            this._spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            bool result = false;

            // Non-stack mode needs an exact symbol id among the reel's entries. A reel index past
            // the grid leaves the result false.
            if (!_isStack)
            {
                if (_reel < _spinDataProvider.GetReelGridSymbols().Count)
                {
                    result = _spinDataProvider.GetReelGridSymbols()[_reel].Contains(_symbol);
                }
            }
            else
            {
                // Stack mode asks every symbol id on the reel to contain the symbol text as a
                // substring. An empty reel list passes, because TrueForAll is true when there are
                // no items.
                result = _spinDataProvider.GetReelGridSymbols()[_reel].TrueForAll(s => s.Contains(_symbol));
            }

            return result;
        }
    }
}
