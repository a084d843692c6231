 /*
  * Sets the keypad for a running spin. The stop button is shown and enabled, skip-win is hidden
  * and disabled, and the spin button plus the bet-per-line, paytable, auto-spin and fast-play
  * controls are disabled before the task completes synchronously. The task is tagged
  * SetKeypadSpinMode through SPKTask.
  */
 namespace Raltero.Slots.WinPresentation.System.Tasks {

	using Raltero.Slots.GameFeatures.Paytable;
	using Raltero.Slots.GameStates.SerializableConfig;
	using Raltero.Slots.Keypad.BaseGame.AutoPlay;
	using Raltero.Slots.Keypad.BaseGame.BetPerLine;
	using Raltero.Slots.Keypad.BaseGame.FastPlay;
	using Raltero.Slots.Keypad.BaseGame.SkipWinPresentation;
	using Raltero.Slots.Keypad.BaseGame.SpinButton;
	using Raltero.Slots.Keypad.BaseGame.StopButton;
	using Raltero.Slots.Sequences;
	using Zenject;

	[SPKTask("SetKeypadSpinMode")]
	public class SetKeypadSpinModeTask : AbstractTask {
		ISpinButtonExecutor spinButtonExecutor;
		IBetPerLineExecutor betPerLineExecutor;
		IPaytableOpenButtonExecutor paytableOpenButtonExecutor;
		IAutoSpinButtonExecutor autoPlayButtonExecutor;
		IFastPlayButtonExecutor fastPlayButtonExecutor;
		IStopButtonExecutor stopButtonExecutor;
		ISkipWinPresentationButtonExecutor skipWinPresentationExecutor;

		/// <summary>
		/// Zenject injection method; Execute uses all seven executors without checking for null.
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
		    stopButtonExecutor.Show();
			stopButtonExecutor.Enable();
			skipWinPresentationExecutor.Hide();
			skipWinPresentationExecutor.Disable();
			// Spin is only disabled, not hidden, so its visibility stays as the previous mode set
			// it; idle mode leaves it shown.
			spinButtonExecutor.Disable();
			betPerLineExecutor.Disable();
			paytableOpenButtonExecutor.Disable();
			autoPlayButtonExecutor.Disable();
			fastPlayButtonExecutor.Disable();
			Complete();
		}
	}
}
