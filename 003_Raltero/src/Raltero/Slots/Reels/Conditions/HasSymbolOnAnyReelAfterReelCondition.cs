/*
 * Passes when the configured symbol appears anywhere on a reel whose index is at or after the
 * configured reel in the current grid.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Reels.Conditions
{
    [SPKCondition("HasSymbolOnAnyReelAfterReel")]
    [SPKParameter("Symbol", typeof(string), Index = 0)]
    [SPKParameter("Reel", typeof(int), Index = 1)]
    public class HasSymbolOnAnyReelAfterReelCondition : ICondition
    {
        private readonly int _reel;
        private readonly string _symbol;
        private readonly ISpinDataProvider _spinDataProvider;

        public HasSymbolOnAnyReelAfterReelCondition(string symbol, int reel,
            ISpinDataProvider spinDataProvider)
        {
            _reel = reel;
            _symbol = symbol;
            _spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            // Skip drops the first _reel reels, so reel 2 in a five-reel grid checks reels 2, 3
            // and 4. A reel index past the end leaves nothing to check and gives false. Contains
            // tests exact list membership.
            return _spinDataProvider.GetReelGridSymbols().Skip(_reel).Any(x => x.Contains(_symbol));
        }
    }
}
