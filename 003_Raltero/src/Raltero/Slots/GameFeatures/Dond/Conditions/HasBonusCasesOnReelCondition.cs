/*
 * Checks the current spin result for a bonus-case win stored under the bonusCaseWin key among the
 * game-specific values.
 */
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("HasBonusCasesOnReel", false)]
    public class HasBonusCasesOnReelCondition : ICondition
    {
        private readonly ISpinDataProvider _spinDataProvider;
        public HasBonusCasesOnReelCondition(ISpinDataProvider spinDataProvider)
        {
            _spinDataProvider = spinDataProvider;
        }
        
        public bool isMet()
        {
            // A null entry counts as no bonus cases, and the cast below is skipped.
            if(_spinDataProvider.CurrentSpinResult.GameSpecificValues[DondSpinValueEnum.bonusCaseWin.ToString()] == null) return false;
            // The condition is met only for a positive amount; zero or a negative value is not
            // met.
            return (long) _spinDataProvider.CurrentSpinResult.GameSpecificValues[DondSpinValueEnum.bonusCaseWin.ToString()] > 0;
        }
    }
}
