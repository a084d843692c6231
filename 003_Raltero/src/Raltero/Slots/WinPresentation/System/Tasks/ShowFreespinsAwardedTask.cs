namespace Raltero.Slots.WinPresentation.System.Tasks {
	using Raltero.Slots.GameFeatures.Freespins;
	using Raltero.Slots.Sequences;
	using Zenject;

	/// <summary>
	/// Completes when the awarded popup reports completion; the handler is added on every Execute
	/// and removed when it fires.
	/// </summary>
	public class ShowFreespinsAwardedTask : AbstractTask {
		IFreeSpinsAwardedExecutor freeSpinsAwardedController;

		[Inject]
		public void Init(IFreeSpinsAwardedExecutor freeSpinsAwardedController) {
			this.freeSpinsAwardedController = freeSpinsAwardedController;
		}

		public override void Execute() {
			freeSpinsAwardedController.Completed += OnPopupCompleted;
			freeSpinsAwardedController.Show();
		}

		public void OnPopupCompleted() {
			freeSpinsAwardedController.Completed -= OnPopupCompleted;
			Complete();
		}
	}
}
