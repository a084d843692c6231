/*
 * Presentation model for the spin button. Enable, Disable, Show and Hide are forwarded as events
 * to a subscribing view, and RequestSpin fires SpinRequestedSignal. An injected flag, together
 * with the auto-spin model, can veto Enable while autoplay runs. Dispose clears every event.
 */
using System;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.GameFeatures.Autoplay;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.SpinButton
{
    public class SpinButtonPM : ISpinButtonExecutor, ISpinButtonPM, IDisposable
    {
        public event Action EnableRequested;
        public event Action DisableRequested;
        public event Action ShowRequested;
        public event Action HideRequested;

        private SpinRequestedSignal spinRequestedSignalTrigger;
        private bool autoplayDisablesControl;
        private IAutoSpinModel autoSpinModel;

        [Inject]
        public void Init(
            SpinRequestedSignal spinRequestedSignalTrigger,
            IAutoSpinModel autoSpinModel,
            bool autoplayDisablesSpinButton)
        {
            this.spinRequestedSignalTrigger = spinRequestedSignalTrigger;
            autoplayDisablesControl = autoplayDisablesSpinButton;
            this.autoSpinModel = autoSpinModel;
        }

        public void Enable()
        {
            // When the flag is set and auto spins are running, enabling is ignored, so a disabled
            // view stays disabled during autoplay. Disable, Show and Hide are never vetoed.
            if (autoplayDisablesControl && autoSpinModel.IsAutoSpins)
            {
                return;
            }

            EnableRequested?.Invoke();
        }

        public void Disable()
        {
            DisableRequested?.Invoke();
        }

        public void Show()
        {
            ShowRequested?.Invoke();
        }

        public void Hide()
        {
            HideRequested?.Invoke();
        }

        public void RequestSpin()
        {
            // Fired unconditionally. This model keeps no enabled state; that lives only in the
            // view.
            spinRequestedSignalTrigger.Fire();
        }

        public void Dispose()
        {
            EnableRequested = null;
            DisableRequested = null;
            ShowRequested = null;
            HideRequested = null;
        }
    }
}
