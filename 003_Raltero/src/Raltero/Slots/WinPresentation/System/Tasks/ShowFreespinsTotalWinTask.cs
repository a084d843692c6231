/*
 * Shows the free-spins total-win display through its executor and completes immediately;
 * ResetFreespinsTotalWinTask resets the same executor.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {
    using Raltero.Slots.Keypad.Freespins.TotalWin;
    using Raltero.Slots.Sequences;
    using Zenject;

    public class ShowFreeSpinsTotalWinTask : AbstractTask {
        IFreeSpinsTotalWinExecutor freeSpinsTotalWinController;

        public override void Execute() {
            freeSpinsTotalWinController.Show();
            Complete();
        }

        [Inject]
        public void Init(IFreeSpinsTotalWinExecutor freeSpinsTotalWinController) {
            this.freeSpinsTotalWinController = freeSpinsTotalWinController;
        }
    }
}
