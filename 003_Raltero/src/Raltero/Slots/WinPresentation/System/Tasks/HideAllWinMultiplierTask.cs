/*
 * Sequence task, tagged with the name HideAllWinMultiplier by its SPKTask attribute, that hides
 * the all-win multiplier display and completes synchronously.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {

	using Raltero.Slots.GameStates.SerializableConfig;
	using Raltero.Slots.Keypad.Freespins.Multiplier;
	using Raltero.Slots.Sequences;
	using Zenject;

	[SPKTask("HideAllWinMultiplier")]
	public class HideAllWinMultiplierTask : AbstractTask {
		IAllWinMultiplierExecutor allWinMultiplierController;

		[Inject]
		public void Init(IAllWinMultiplierExecutor allWinMultiplierController) {
			this.allWinMultiplierController = allWinMultiplierController;
		}

		public override void Execute() {
			allWinMultiplierController.Hide();
			Complete();
		}
	}
}
