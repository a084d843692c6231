/*
 * Sequence condition, registered as "HasPrecog", that is met while the reels container stepper
 * executor reports PrecogIsDecided.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.Reels.Stepper.Conditions
{
    [SPKCondition("HasPrecog", false)]
    public class HasPrecogCondition : ICondition
    {
        private IReelsContainerStepperExecutor _reelsContainerStepperExecutor;

        public HasPrecogCondition(IReelsContainerStepperExecutor reelsContainerStepperExecutor)
        {
            _reelsContainerStepperExecutor = reelsContainerStepperExecutor;
        }


        /// <summary>
        /// The flag is read at each check rather than at construction, so it follows the executor's
        /// current state.
        /// </summary>
        public bool isMet()
        {
            return _reelsContainerStepperExecutor.PrecogIsDecided;
        }
    }
}
