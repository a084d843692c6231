/*
 * Sequence task that resets the free-spins total win through its executor and completes
 * immediately, without waiting on any display update.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {

	using Raltero.Slots.Keypad.Freespins.TotalWin;
	using Raltero.Slots.Sequences;
	using Zenject;

	public class ResetFreespinsTotalWinTask : AbstractTask	{
		IFreeSpinsTotalWinExecutor executor;

		[Inject]
		public void Init(IFreeSpinsTotalWinExecutor executor) {
			this.executor = executor;
		}

		public override void Execute() {
			executor.Reset();
			Complete();
		}
	}
}
