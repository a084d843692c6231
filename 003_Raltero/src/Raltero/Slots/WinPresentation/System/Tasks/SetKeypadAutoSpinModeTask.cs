/*
 * Sets the keypad for auto-spin mode. The spin button is shown but disabled, the stop and skip-win
 * buttons are hidden and disabled, and the bet-per-line, paytable, auto-spin and fast-play
 * controls are disabled. It uses the same Show/Hide plus Enable/Disable pattern as the other
 * keypad mode tasks and completes synchronously.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {

	using Raltero.Slots.GameFeatures.Paytable;
	using Raltero.Slots.Keypad.BaseGame.AutoPlay;
	using Raltero.Slots.Keypad.BaseGame.BetPerLine;
	using Raltero.Slots.Keypad.BaseGame.FastPlay;
	using Raltero.Slots.Keypad.BaseGame.SkipWinPresentation;
	using Raltero.Slots.Keypad.BaseGame.SpinButton;
	using Raltero.Slots.Keypad.BaseGame.StopButton;
	using Raltero.Slots.Sequences;
	using Zenject;

	public class SetKeypadAutoSpinModeTask : AbstractTask {
		ISpinButtonExecutor spinButtonExecutor;
		IBetPerLineExecutor betPerLineExecutor;
		IPaytableOpenButtonExecutor paytableOpenButtonExecutor;
		IAutoSpinButtonExecutor autoPlayButtonExecutor;
		IFastPlayButtonExecutor fastPlayButtonExecutor;
		IStopButtonExecutor stopButtonExecutor;
		ISkipWinPresentationButtonExecutor skipWinPresentationExecutor;

		/// <summary>
		/// Zenject calls this after construction. Execute uses all seven executors without a null
		/// check, so each one must be set here.
		/// </summary>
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
			this.betPerLineExecutor = betPerLineExecutor;
			this.paytableOpenButtonExecutor = paytableOpenButtonExecutor;
			this.autoPlayButtonExecutor = autoPlayButtonExecutor;
			this.fastPlayButtonExecutor = fastPlayButtonExecutor;
			this.skipWinPresentationExecutor = skipWinPresentationExecutor;
		}

		public override void Execute() {
		    // The spin button stays visible but disabled, unlike win-presentation mode, which
		    // hides it.
		    spinButtonExecutor.Show();
			spinButtonExecutor.Disable();
			// Visibility and interactivity are set by separate calls, so both the stop and skip
			// buttons get a Hide and a Disable.
			stopButtonExecutor.Hide();
			stopButtonExecutor.Disable();
			skipWinPresentationExecutor.Hide();
			skipWinPresentationExecutor.Disable();
			betPerLineExecutor.Disable();
			paytableOpenButtonExecutor.Disable();
			autoPlayButtonExecutor.Disable();
			fastPlayButtonExecutor.Disable();
			Complete();
		}

	}
}
