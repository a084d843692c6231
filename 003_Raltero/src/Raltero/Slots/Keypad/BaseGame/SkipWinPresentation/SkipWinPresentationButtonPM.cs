/*
 * Presentation model behind the skip-win button. Hide, Show, Enable and Disable calls become
 * events for a subscribing view, and a skip request fires AbortWinPresentationRequestedSignal. The
 * injected autoplayLocksControl flag, read together with the auto-spin model, lets running
 * autoplay veto re-enabling. Dispose drops every subscriber.
 */
using System;
using Raltero.Slots.GameFeatures.Autoplay;
using Raltero.Slots.WinPresentation.System;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.SkipWinPresentation
{
    public class SkipWinPresentationButtonPM : ISkipWinPresentationButtonPM, ISkipWinPresentationButtonExecutor, IDisposable
    {
        private AbortWinPresentationRequestedSignal trigger;
        private bool autoplayLocksControl;
        private IAutoSpinModel autoSpinModel;

        public event Action HideRequested;
        public event Action ShowRequested;
        public event Action DisableRequested;
        public event Action EnableRequested;

        [Inject]
        public void Init(
            AbortWinPresentationRequestedSignal trigger,
            IAutoSpinModel model,
            bool autoplayLocksControl)
        {
            this.trigger = trigger;
            this.autoplayLocksControl = autoplayLocksControl;
            autoSpinModel = model;
        }

        public void RequestSkipWinPresentation()
        {
            // The signal is fired and then the button is disabled. A second tap cannot fire it
            // again until something calls Enable.
            trigger.Fire();
            Disable();
        }

        public void Hide()
        {
            HideRequested?.Invoke();
        }

        public void Show()
        {
            ShowRequested?.Invoke();
        }

        public void Enable()
        {
            // With the lock flag set and auto spins running, the call is dropped and no event
            // fires, so the view keeps its current state. Disable, Show and Hide have no such
            // check.
            if (autoplayLocksControl && autoSpinModel.IsAutoSpins)
            {
                return;
            }

            EnableRequested?.Invoke();
        }

        public void Disable()
        {
            DisableRequested?.Invoke();
        }

        public void Dispose()
        {
            HideRequested = null;
            ShowRequested = null;
            DisableRequested = null;
            EnableRequested = null;
        }
    }
}
