/*
 * Sequence task that enables the free-spins spin button and completes on the next spin request.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.Freespins;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService.Signals;
using Zenject;

namespace Raltero.Slots.Services.SpinService.Tasks
{
    [SPKTask("WaitForSpinRequested")]
    public class WaitForSpinRequestedTask : AbstractTask
    {
        private SpinRequestedSignal spinRequestedSignal;
        private IFreeSpinsKeypadExecutor freeSpinsKeypadExecutor;

        [Inject]
        public void Init(SpinRequestedSignal spinRequestedSignal, IFreeSpinsKeypadExecutor freeSpinsKeypadExecutor)
        {
            this.spinRequestedSignal = spinRequestedSignal;
            this.freeSpinsKeypadExecutor = freeSpinsKeypadExecutor;
        }

        public override void Execute()
        {
            spinRequestedSignal.Event += OnSpinRequested;
            // The handler is attached before the button is enabled, so a request raised
            // immediately afterwards still completes the task.
            freeSpinsKeypadExecutor.EnableSpinButton();
        }

        public void OnSpinRequested()
        {
            // Detaching first keeps a later request from calling Complete again.
            spinRequestedSignal.Event -= OnSpinRequested;
            Complete();
        }
    }
}
