/*
 * Sequence condition that reports the win data provider's TumblingOcurrs flag. The flag is read on
 * every isMet call, and the condition keeps no state or cache of its own.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Reels.Tumbling
{
    /// <summary>
    /// Determines if tumbling occurred
    /// </summary>
    [SPKCondition("IsTumblingOcurring", false)]
    public class IsTumblingOcurring : ICondition
    {
        readonly IWinDataProvider _winDataProvider;

        public IsTumblingOcurring(IWinDataProvider winDataProvider)
        {
            this._winDataProvider = winDataProvider;
        }

        public bool isMet()
        {
            return _winDataProvider.TumblingOcurrs;
        }
    }
}
