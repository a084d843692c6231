/*
 * Task tagged ShowKeypadStopButton through SPKTask; it calls ShowStopButton on the base-game
 * keypad executor and completes immediately, the reverse of HideStopButtonTask.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {

	using Raltero.Slots.GameStates.SerializableConfig;
	using Raltero.Slots.Keypad.BaseGame;
	using Raltero.Slots.Sequences;
	using Zenject;

	[SPKTask("ShowKeypadStopButton")]
	public class ShowKeypadStopButtonTask : AbstractTask {

		IKeypadExecutor keypadController;

		[Inject]
		public void Init(IKeypadExecutor keypadController) {
			this.keypadController = keypadController;
		}

		public override void Execute() {
			keypadController.ShowStopButton();
			Complete();
		}
	}
}
