/*
 * Returns the keypad to the idle base-game state. The mode selector, when present, switches to the
 * base-game layout; spin is shown and enabled; skip-win and stop are hidden and disabled; and
 * bet-per-line, paytable, auto-spin and fast-play are enabled. Of the mode tasks here, it is the
 * only one that enables those four controls, which the spin, auto-spin, free-spins and
 * win-presentation modes all disable.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {

	using Raltero.Slots.GameFeatures.Paytable;
	using Raltero.Slots.Keypad;
	using Raltero.Slots.Keypad.BaseGame.AutoPlay;
	using Raltero.Slots.Keypad.BaseGame.BetPerLine;
	using Raltero.Slots.Keypad.BaseGame.FastPlay;
	using Raltero.Slots.Keypad.BaseGame.SkipWinPresentation;
	using Raltero.Slots.Keypad.BaseGame.SpinButton;
	using Raltero.Slots.Keypad.BaseGame.StopButton;
	using Raltero.Slots.Sequences;
	using Zenject;

	public class SetKeypadIdleModeTask : AbstractTask {
		ISpinButtonExecutor spinButtonExecutor;
		IStopButtonExecutor stopButtonExecutor;
		IBetPerLineExecutor betPerLineExecutor;
		IPaytableOpenButtonExecutor paytableOpenButtonExecutor;
		IAutoSpinButtonExecutor autoPlayButtonExecutor;
		IFastPlayButtonExecutor fastPlayButtonExecutor;
		ISkipWinPresentationButtonExecutor skipWinPresentationExecutor;
		IKeypadModeSelectorExecutor keypadModeSelectorExecutor;

		/// <summary>
		/// Zenject injection method that takes eight executors, one more than the other base-game
		/// mode tasks, because of the mode selector.
		/// </summary>
		[Inject]
		public void Init(
				ISpinButtonExecutor spinButtonExecutor,
				IBetPerLineExecutor betPerLineExecutor,
				IPaytableOpenButtonExecutor paytableOpenButtonExecutor,
				IAutoSpinButtonExecutor autoPlayButtonExecutor,
				IFastPlayButtonExecutor fastPlayButtonExecutor,
				IStopButtonExecutor stopButtonExecutor,
				ISkipWinPresentationButtonExecutor skipWinPresentationExecutor,
				IKeypadModeSelectorExecutor keypadModeSelectorExecutor) {
			this.spinButtonExecutor = spinButtonExecutor;
			this.stopButtonExecutor = stopButtonExecutor;
			this.betPerLineExecutor = betPerLineExecutor;
			this.paytableOpenButtonExecutor = paytableOpenButtonExecutor;
			this.autoPlayButtonExecutor = autoPlayButtonExecutor;
			this.fastPlayButtonExecutor = fastPlayButtonExecutor;
			this.skipWinPresentationExecutor = skipWinPresentationExecutor;
			this.keypadModeSelectorExecutor = keypadModeSelectorExecutor;
		}
		public override void Execute() {
			// Only the mode selector is null-checked. Any other executor left null makes Execute
			// throw a NullReferenceException.
			if (keypadModeSelectorExecutor != null) { keypadModeSelectorExecutor.ShowBaseGameMode(); }
			spinButtonExecutor.Show();
			spinButtonExecutor.Enable();
			skipWinPresentationExecutor.Hide();
			skipWinPresentationExecutor.Disable();
			stopButtonExecutor.Hide();
			stopButtonExecutor.Disable();
			betPerLineExecutor.Enable();
			paytableOpenButtonExecutor.Enable();
			autoPlayButtonExecutor.Enable();
			fastPlayButtonExecutor.Enable();
			Complete();
		}
	}
}
