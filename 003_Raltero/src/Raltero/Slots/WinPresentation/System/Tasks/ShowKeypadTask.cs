/*
 * Sequence task that shows the base-game keypad through an injected executor and completes
 * immediately, mirroring HideKeypadTask.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {
	using Raltero.Slots.Keypad.BaseGame;
	using Raltero.Slots.Sequences;
	using Zenject;

	public class ShowKeypadTask : AbstractTask	{
		IKeypadExecutor keypadController;

		[Inject]
		public void Init(IKeypadExecutor keypadController) {
			this.keypadController = keypadController;
		}

		public override void Execute() {
			keypadController.Show();
			Complete();
		}
	}
}
