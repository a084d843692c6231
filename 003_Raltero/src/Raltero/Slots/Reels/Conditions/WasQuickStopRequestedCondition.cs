/*
 * Exposes the spin scheduler's WasQuickStopRequested answer as a sequence condition, queried anew
 * on each isMet call. How it differs from the Is variant is decided by the scheduler.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.Reels.Conditions
{
    [SPKCondition("WasQuickStopRequested")]
    public class WasQuickStopRequestedCondition : ICondition
    {
        private readonly ISpinScheduler _scheduler;

        public WasQuickStopRequestedCondition(ISpinScheduler scheduler)
        {
            _scheduler = scheduler;
        }

        public bool isMet()
        {
            return _scheduler.WasQuickStopRequested();
        }
    }
}
