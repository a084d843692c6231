/*
 * Shows the free-spins reward popup and completes when the controller raises Completed.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {
	using Raltero.Slots.GameFeatures.Freespins;
	using Raltero.Slots.Sequences;
	using Zenject;

	public class ShowFreespinsRewardTask : AbstractTask {
		IFreeSpinsRewardExecutor freeSpinsRewardController;

		[Inject]
		public void Init(IFreeSpinsRewardExecutor freeSpinsRewardController) {
			this.freeSpinsRewardController = freeSpinsRewardController;
			// The handler is subscribed once at injection and never removed, so every Completed
			// from this controller calls Complete.
			this.freeSpinsRewardController.Completed += OnPopupCompleted;
		}

		public override void Execute() {
			freeSpinsRewardController.Show();
		}

		public void OnPopupCompleted() {
			Complete();
		}
	}
}
