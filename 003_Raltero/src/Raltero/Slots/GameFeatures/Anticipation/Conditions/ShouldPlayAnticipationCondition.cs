/*
 * Condition combining two others: met when HasScattersOnReelsOneAndTwoCondition is met and
 * IsFastplayCondition is not. Because of &&, the fastplay check runs only after the symbol check
 * passes.
 */
using Raltero.Slots.GameFeatures.Fastplay;
using Raltero.Slots.Sequences.Conditions;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation.Conditions
{
    public class ShouldPlayAnticipationCondition : ICondition
    {
        private HasScattersOnReelsOneAndTwoCondition hasScatters;
        private IsFastplayCondition isFastplay;
        
        [Inject]
        public void Init(HasScattersOnReelsOneAndTwoCondition hasScatters, IsFastplayCondition isFastplay)
        {
            this.hasScatters = hasScatters;
            this.isFastplay = isFastplay;
        }

        public bool isMet()
        {
            return hasScatters.isMet() && !isFastplay.isMet();
        }
    }
}
