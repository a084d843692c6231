/*
 * Sequence task that shows, then enables, the stop button through an injected executor and
 * completes synchronously within Execute.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {

	using Raltero.Slots.Keypad.BaseGame.StopButton;
	using Raltero.Slots.Sequences;
	using Zenject;

	public class EnableStopButtonTask : AbstractTask {
		IStopButtonExecutor stopButtonExecutor;

		[Inject]
		public void Init(IStopButtonExecutor stopButtonExecutor) {
			this.stopButtonExecutor = stopButtonExecutor;
		}
		public override void Execute() {
			stopButtonExecutor.Show();
			stopButtonExecutor.Enable();
			Complete();
		}
	}
}
