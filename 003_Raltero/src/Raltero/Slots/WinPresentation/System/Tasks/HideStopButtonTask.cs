/*
 * Sequence task that calls HideStopButton on the base-game keypad executor, not a dedicated
 * stop-button executor, and completes immediately.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {

	using Raltero.Slots.Keypad.BaseGame;
	using Raltero.Slots.Sequences;
	using Zenject;

	public class HideStopButtonTask : AbstractTask {

		IKeypadExecutor keypadController;

		[Inject]
		public void Init(IKeypadExecutor keypadController) {
			this.keypadController = keypadController;
		}
		public override void Execute() {
			keypadController.HideStopButton();
			Complete();
		}
	}

}
