/*
 * Sets the keypad for win presentation. The skip-win button is shown and enabled, the spin and
 * stop buttons are hidden and disabled, and bet-per-line, paytable, auto-spin and fast-play are
 * disabled before the task completes synchronously. It is tagged SetKeypadWinPresentationMode
 * through SPKTask. This is the only mode task here that hides the spin button; auto-spin mode
 * keeps it visible but disabled.
 */
using Raltero.Slots.Keypad.BaseGame.SkipWinPresentation;

namespace Raltero.Slots.WinPresentation.System.Tasks {

	using Raltero.Slots.GameFeatures.Paytable;
	using Raltero.Slots.GameStates.SerializableConfig;
	using Raltero.Slots.Keypad.BaseGame.AutoPlay;
	using Raltero.Slots.Keypad.BaseGame.BetPerLine;
	using Raltero.Slots.Keypad.BaseGame.FastPlay;
	using Raltero.Slots.Keypad.BaseGame.SpinButton;
	using Raltero.Slots.Keypad.BaseGame.StopButton;
	using Raltero.Slots.Sequences;
	using Zenject;

	[SPKTask("SetKeypadWinPresentationMode")]
	public class SetKeypadWinPresentationModeTask : AbstractTask {
		ISpinButtonExecutor spinButtonExecutor;
		IBetPerLineExecutor betPerLineExecutor;
		IPaytableOpenButtonExecutor paytableOpenButtonExecutor;
		IAutoSpinButtonExecutor autoPlayButtonExecutor;
		IFastPlayButtonExecutor fastPlayButtonExecutor;
		IStopButtonExecutor stopButtonExecutor;
		ISkipWinPresentationButtonExecutor skipWinPresentationButtonExecutor;

		[Inject]
		public void Init(
				ISpinButtonExecutor spinButtonExecutor,
				IBetPerLineExecutor betPerLineExecutor,
				IPaytableOpenButtonExecutor paytableOpenButtonExecutor,
				IAutoSpinButtonExecutor autoPlayButtonExecutor,
				IFastPlayButtonExecutor fastPlayButtonExecutor,
				IStopButtonExecutor stopButtonExecutor,
                ISkipWinPresentationButtonExecutor skipWinPresentationExecutor) {

			this.spinButtonExecutor = spinButtonExecutor;
			this.stopButtonExecutor = stopButtonExecutor;
			// The parameter name lacks the word Button that the field has, so no this. qualifier
			// is needed here.
			skipWinPresentationButtonExecutor = skipWinPresentationExecutor;
			this.betPerLineExecutor = betPerLineExecutor;
			this.paytableOpenButtonExecutor = paytableOpenButtonExecutor;
			this.autoPlayButtonExecutor = autoPlayButtonExecutor;
			this.fastPlayButtonExecutor = fastPlayButtonExecutor;
		}

		public override void Execute() {
		    // Among the buttons this task handles, skip-win is the only one left enabled.
		    skipWinPresentationButtonExecutor.Show();
		    skipWinPresentationButtonExecutor.Enable();
			spinButtonExecutor.Hide();
			spinButtonExecutor.Disable();
			stopButtonExecutor.Hide();
			stopButtonExecutor.Disable();
			betPerLineExecutor.Disable();
			paytableOpenButtonExecutor.Disable();
			autoPlayButtonExecutor.Disable();
			fastPlayButtonExecutor.Disable();
			Complete();
		}
	}
}
