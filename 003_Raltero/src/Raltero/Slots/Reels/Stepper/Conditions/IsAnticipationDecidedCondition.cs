/*
 * Sequence condition, registered as "IsAnticipationDecided", that is met while the reels container
 * stepper executor reports AnticipationIsDecided.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.Reels.Stepper.Conditions
{
    [SPKCondition("IsAnticipationDecided", false)]
    public class IsAnticipationDecidedCondition : ICondition
    {
        private IReelsContainerStepperExecutor _reelsContainerStepperExecutor;

        public IsAnticipationDecidedCondition(IReelsContainerStepperExecutor reelsContainerStepperExecutor)
        {
            _reelsContainerStepperExecutor = reelsContainerStepperExecutor;
        }


        /// <summary>
        /// The flag is read at each check, so the result can change between checks in the same
        /// sequence.
        /// </summary>
        public bool isMet()
        {
            return _reelsContainerStepperExecutor.AnticipationIsDecided;
        }
    }
}
