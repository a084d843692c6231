/*
 * Starts a reel spin: disables the free-spins spin button, tells the spin scheduler to start and
 * completes at once.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("StartReelsSpin")]
    public class StartReelsSpinTask : AbstractTask
    {
        private ISpinScheduler spinScheduler;
        private Keypad.Freespins.IFreeSpinsKeypadExecutor freeSpinsKeypadExecutor;

        [Inject]
        public void Init(ISpinScheduler spinScheduler, Keypad.Freespins.IFreeSpinsKeypadExecutor freeSpinsKeypadExecutor)
        {
            this.spinScheduler = spinScheduler;
            this.freeSpinsKeypadExecutor = freeSpinsKeypadExecutor;
        }

        public override void Execute()
        {
            freeSpinsKeypadExecutor.DisableSpinButton();
            spinScheduler.Start();
            // Completion does not wait for the reels; StopReelsSpinTask is the task that waits on
            // the scheduler's Completed event.
            Complete();
        }
    }
}
