/*
 * Sequence task that shows the free-spins keypad through its executor and completes immediately;
 * HideFreeSpinsKeypadTask performs the opposite step.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {
    using Raltero.Slots.Keypad.Freespins;
    using Raltero.Slots.Sequences;
    using Zenject;

    public class ShowFreespinsKeypadTask : AbstractTask {
        IFreeSpinsKeypadExecutor freeSpinsKeypadController;

        [Inject]
        public void Init(IFreeSpinsKeypadExecutor freeSpinsKeypadController) {
            this.freeSpinsKeypadController = freeSpinsKeypadController;
        }

        public override void Execute() {
            freeSpinsKeypadController.Show();
            Complete();
        }
    }
}
