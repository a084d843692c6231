/*
 * Sets the keypad for free-spins mode. It disables the bet-per-line, paytable, auto-spin and
 * fast-play controls, asks the mode selector for the free-spins layout, hides the stop button and
 * completes synchronously. Unlike the other mode tasks it does not touch the spin or skip-win
 * buttons, which keep whatever state an earlier task gave them.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {
	using Raltero.Slots.GameFeatures.Paytable;
	using Raltero.Slots.Keypad;
	using Raltero.Slots.Keypad.BaseGame.AutoPlay;
	using Raltero.Slots.Keypad.BaseGame.BetPerLine;
	using Raltero.Slots.Keypad.BaseGame.FastPlay;
	using Raltero.Slots.Keypad.BaseGame.StopButton;
	using Raltero.Slots.Sequences;
	using Zenject;

    public class SetKeypadFreespinsModeTask : AbstractTask {
		IKeypadModeSelectorExecutor keypadModeSelectorExecutor;
		IBetPerLineExecutor betPerLineExecutor;
		IPaytableOpenButtonExecutor paytableOpenButtonExecutor;
		IAutoSpinButtonExecutor autoPlayButtonExecutor;
		IFastPlayButtonExecutor fastPlayButtonExecutor;
		IStopButtonExecutor stopButtonExecutor;

		/// <summary>
		/// The parameter order differs from the field order. Zenject resolves by type, so the order
		/// matters only to direct callers.
		/// </summary>
		[Inject]
		public void Init(
				IBetPerLineExecutor betPerLineExecutor,
				IPaytableOpenButtonExecutor paytableOpenButtonExecutor,
				IAutoSpinButtonExecutor autoPlayButtonExecutor,
				IFastPlayButtonExecutor fastPlayButtonExecutor,
				IStopButtonExecutor stopButtonExecutor,
				IKeypadModeSelectorExecutor keypadModeSelectorExecutor) {

			this.betPerLineExecutor = betPerLineExecutor;
			this.paytableOpenButtonExecutor = paytableOpenButtonExecutor;
			this.autoPlayButtonExecutor = autoPlayButtonExecutor;
			this.fastPlayButtonExecutor = fastPlayButtonExecutor;
			this.keypadModeSelectorExecutor = keypadModeSelectorExecutor;
			this.stopButtonExecutor = stopButtonExecutor;
		}

        public override void Execute() {
            betPerLineExecutor.Disable();
            paytableOpenButtonExecutor.Disable();
            autoPlayButtonExecutor.Disable();
            fastPlayButtonExecutor.Disable();
            keypadModeSelectorExecutor.ShowFreespinsMode();
            // The stop button is hidden but not disabled, so its enabled flag stays as the
            // previous mode left it.
            stopButtonExecutor.Hide();
            Complete();
        }
	}
}
