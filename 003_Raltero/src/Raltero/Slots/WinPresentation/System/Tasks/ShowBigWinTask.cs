/*
 * Plays the big-win presentation only when the win data reports one, and then completes when the
 * bridge raises BigWinCompleted; otherwise it completes immediately.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {

	using Raltero.Slots.Sequences;
	using Raltero.Slots.Services.Providers;
	using Raltero.Slots.WinPresentation.Features.BigWin;
	using Zenject;

	public class ShowBigWinTask : AbstractTask	{
		IBigWinBridge bigWinBridge;
		IWinDataProvider winDataModel;

		[Inject]
		public void Init(IBigWinBridge bigWinBridge, IWinDataProvider winDataModel) {
			this.bigWinBridge = bigWinBridge;
			this.winDataModel = winDataModel;
		}

		public override void Execute() {
			if (winDataModel.HasBigWin) {
				bigWinBridge.BigWinCompleted += OnComplete;
				bigWinBridge.Start();
			} else {
				Complete();
			}
		}
		void OnComplete() {
			// Unsubscribing first stops a later big win from completing this task a second time.
			bigWinBridge.BigWinCompleted -= OnComplete;
			Complete();
		}
	}
}
