/*
 * Sequence condition that is true only when a previous spin result exists and its TumblingOccurs
 * flag is set. A missing previous result returns false.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Reels.Tumbling
{
    [SPKCondition("WasPreviousTumblingOcurring", false)]
    public class WasPreviousTumblingOcurring : ICondition
    {
        readonly ISpinDataProvider _spinDataProvider;

        public WasPreviousTumblingOcurring(ISpinDataProvider spinDataProvider)
        {
            this._spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            if (_spinDataProvider.PreviousSpinResult == null) return false;
            return _spinDataProvider.PreviousSpinResult.TumblingOccurs;
        }
    }
}
