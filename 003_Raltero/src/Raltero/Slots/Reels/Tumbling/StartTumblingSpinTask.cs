/*
 * Sequence task that starts the injected spin scheduler and marks itself complete at once, so the
 * sequence moves on without waiting for the spin to finish.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Reels.Tumbling
{
    [SPKTask("StartTumblingSpin")]
    public class StartTumblingSpinTask : AbstractTask
    {
        readonly ISpinScheduler _spinScheduler;
        
        public StartTumblingSpinTask(ISpinScheduler spinScheduler)
        {
            this._spinScheduler = spinScheduler;
        }

        public override void Execute()
        {
            _spinScheduler.Start();
            Complete();
        }
    }
}
