/*
 * Sequence task that stays pending until the next spin request. If enabled, the first bet change
 * while it waits clears the shown win amount and stops the win-highlight stepper loop.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils;
using Zenject;

namespace Raltero.Slots.Services.SpinService.Tasks
{
    [SPKTask("WaitForNewSpinRequestStepper")]
    [SPKParameter("Clear on bet changed", typeof(bool))]
    public class WaitForNewSpinRequestStepperTask : AbstractTask
    {
        private SpinRequestedSignal _spinRequestedSignal;
        private IBetModel _betModel;
        private IWinBoxExecutor _winBoxExecutor;
        private IWinHighlightStepperLooper _winHighlightStepperLooper;
        private bool _clearOnBetChanged;

        /// <summary>
        /// Defaults to clearing on bet change when no argument is given.
        /// </summary>
        public WaitForNewSpinRequestStepperTask(bool clearOnBetChanged = true)
        {
            _clearOnBetChanged = clearOnBetChanged;
        }

        [Inject]
        public void Init(SpinRequestedSignal spinRequestedSignal, IBetModel betModel, IWinBoxExecutor winBoxExecutor,
            IWinHighlightStepperLooper winHighlightStepperLooper)
        {
            _spinRequestedSignal = spinRequestedSignal;
            _betModel = betModel;
            _winBoxExecutor = winBoxExecutor;
            _winHighlightStepperLooper = winHighlightStepperLooper;
        }

        public override void Execute()
        {
            // Subscriptions start only when the task runs, so requests raised earlier are not
            // seen.
            _spinRequestedSignal.Event += OnSpinRequested;
            if (_clearOnBetChanged)
            {
                _betModel.Updated += OnBetChanged;
            }
        }

        private void OnSpinRequested()
        {
            // Both handlers are detached; removing OnBetChanged is harmless even when it was never
            // attached.
            _spinRequestedSignal.Event -= OnSpinRequested;
            _betModel.Updated -= OnBetChanged;
            Complete();
        }

        private void OnBetChanged()
        {
            _winBoxExecutor.ClearWinAmount();
            _winHighlightStepperLooper.Stop();
            // Detaching here means only the first bet change clears the display; the task still
            // waits for a spin request.
            _betModel.Updated -= OnBetChanged;
        }
    }
}
