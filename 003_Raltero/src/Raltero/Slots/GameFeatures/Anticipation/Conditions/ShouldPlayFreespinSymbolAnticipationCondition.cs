/*
 * Condition combining two others: met when HasFreespinsOnFirstFourReelsCondition is met and
 * IsFastplayCondition is not. Because of &&, the fastplay check runs only after all four reels
 * have passed the symbol check.
 */
using Raltero.Slots.GameFeatures.Fastplay;
using Raltero.Slots.Sequences.Conditions;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation.Conditions
{
    public class ShouldPlayFreespinSymbolAnticipationCondition : ICondition
    {
        private HasFreespinsOnFirstFourReelsCondition hasFreespinsSymbols;
        private IsFastplayCondition isFastplay;
        
        [Inject]
        public void Init(HasFreespinsOnFirstFourReelsCondition hasFreespinsSymbols, IsFastplayCondition isFastplay)
        {
            this.hasFreespinsSymbols = hasFreespinsSymbols;
            this.isFastplay = isFastplay;
        }

        public bool isMet()
        {
            return hasFreespinsSymbols.isMet() && !isFastplay.isMet();
        }
    }
}
