/*
 * Passes when the configured symbol appears in any reel of the current spin's grid, matched by
 * exact name within each reel's symbol list.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Reels.Conditions
{
    [SPKCondition("HasSymbolOnAnyReel")]
    [SPKParameter("Symbol", typeof(string), Index = 0)]
    public class HasSymbolOnAnyReelCondition : ICondition
    {
        private readonly int _reel;
        private readonly string _symbol;
        private readonly ISpinDataProvider _spinDataProvider;

        public HasSymbolOnAnyReelCondition(string symbol,
            ISpinDataProvider spinDataProvider)
        {
            _symbol = symbol;
            _spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            // The grid is read on each call. An empty grid gives false.
            return _spinDataProvider.GetReelGridSymbols().Any(x => x.Contains(_symbol));
        }
    }
}
