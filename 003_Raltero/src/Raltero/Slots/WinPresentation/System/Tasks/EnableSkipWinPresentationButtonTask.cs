/*
 * Sequence task that shows and then enables the skip-win-presentation button through an injected
 * executor, and completes at once within the same Execute call.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {

	using Raltero.Slots.Keypad.BaseGame.SkipWinPresentation;
	using Raltero.Slots.Sequences;
	using Zenject;

	public class EnableSkipWinPresentationButtonTask : AbstractTask {
		ISkipWinPresentationButtonExecutor skipWinPresentationButtonExecutor;

		[Inject]
		public void Init(ISkipWinPresentationButtonExecutor skipWinPresentationButtonExecutor) {
			this.skipWinPresentationButtonExecutor = skipWinPresentationButtonExecutor;
		}
		public override void Execute() {
            skipWinPresentationButtonExecutor.Show();
            skipWinPresentationButtonExecutor.Enable();
			Complete();
		}
	}
}
