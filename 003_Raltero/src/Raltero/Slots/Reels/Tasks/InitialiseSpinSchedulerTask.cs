/*
 * Initialises the spin scheduler through its Init call and completes at once. The scheduler
 * arrives through the injected Initialise method, so that injection has to run before Execute.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("InitialiseSpinScheduler")]
    public class InitialiseSpinSchedulerTask : AbstractTask
    {
        private ISpinScheduler spinScheduler;

        [Inject]
        public void Initialise(ISpinScheduler spinScheduler)
        {
            this.spinScheduler = spinScheduler;
        }

        public override void Execute()
        {
            spinScheduler.Init();
            Complete();
        }
    }
}
