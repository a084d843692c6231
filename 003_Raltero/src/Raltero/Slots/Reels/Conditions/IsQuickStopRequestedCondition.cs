/*
 * Exposes the spin scheduler's IsQuickStopRequested answer as a sequence condition. It asks anew
 * on each isMet call, so the answer reflects the scheduler's state at that moment.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.Reels.Conditions
{
    [SPKCondition("IsQuickStopRequested")]
    public class IsQuickStopRequestedCondition : ICondition
    {
        private readonly ISpinScheduler _scheduler;

        public IsQuickStopRequestedCondition(ISpinScheduler scheduler)
        {
            _scheduler = scheduler;
        }

        public bool isMet()
        {
            return _scheduler.IsQuickStopRequested();
        }
    }
}
