/*
 * Sequence task that hides the base-game keypad through an injected executor and completes
 * immediately after the call.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {
	using Raltero.Slots.Keypad.BaseGame;
	using Raltero.Slots.Sequences;
	using Zenject;

	public class HideKeypadTask : AbstractTask {
		IKeypadExecutor keypadController;

		[Inject]
		public void Init(IKeypadExecutor keypadController) {
			this.keypadController = keypadController;
		}

		public override void Execute() {
			keypadController.Hide();
			Complete();
		}
	}
}
