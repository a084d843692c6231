/*
 * Asks the spin scheduler to put its saved current tiles back on the reels and completes straight
 * after, without waiting for any event from the scheduler.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("RestoreSavedTumblingReels")]
    public class RestoreSavedTumblingReelsTask : AbstractTask
    {
        private ISpinScheduler _spinScheduler;

        public RestoreSavedTumblingReelsTask(ISpinScheduler spinScheduler)
        {
            _spinScheduler = spinScheduler;
        }

        public override void Execute()
        {
            _spinScheduler.RestoreSavedCurrentTilesOnReels();
            Complete();
        }
    }
}
