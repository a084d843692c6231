/*
 * Reports whether the current spin result carries a value under the Dond game key;
 * HasNoDondGameOnReelCondition checks the same entry with the opposite test.
 */
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;


namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("HasDondGameOnReel")]
    public class HasDondGameOnReelCondition : ICondition
    {
        private readonly ISpinDataProvider _spinDataProvider;
		
        public HasDondGameOnReelCondition(ISpinDataProvider spinDataProvider)
        {
            _spinDataProvider = spinDataProvider;
        }
        
        public bool isMet()
        {
            // The key is the enum member's name from ToString, so renaming that member changes
            // which entry is read.
            return _spinDataProvider.CurrentSpinResult.GameSpecificValues[DondSpinValueEnum.dondGame.ToString()] != null;
        }
    }
}
