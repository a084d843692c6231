/*
 * Sequence condition that holds while the spin service still has spin records to play. isMet
 * returns true only when SpinRecordsLeft is above zero, so a zero or negative count reads as
 * false.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.SpinService;

namespace Raltero.Slots.Reels.Tumbling
{
    /// <summary>
    /// Determines if there are spin records left
    /// </summary>
    [SPKCondition("HasRemainingSpinRecords", false)]
    public class HasRemainingSpinRecords : ICondition
    {
        readonly ISpinService _spinService;

        public HasRemainingSpinRecords(ISpinService spinService)
        {
            this._spinService = spinService;
        }

        public bool isMet()
        {
            return _spinService.SpinRecordsLeft > 0;
        }
    }
}
