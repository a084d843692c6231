/*
 * Met when the current spin result holds null under the Dond game key, the exact negation of
 * HasDondGameOnReelCondition's test on the same entry.
 */
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;


namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("HasNoDondGameOnReel")]
    public class HasNoDondGameOnReelCondition : ICondition
    {
        private readonly ISpinDataProvider _spinDataProvider;

        public HasNoDondGameOnReelCondition(ISpinDataProvider spinDataProvider)
        {
            _spinDataProvider = spinDataProvider;
        }
        
        public bool isMet()
        {
            // The spin result is read at each call, so the answer follows whichever spin is
            // current.
            return _spinDataProvider.CurrentSpinResult.GameSpecificValues[DondSpinValueEnum.dondGame.ToString()] == null;
        }
    }
}
