/*
 * Presentation model for the stop button. Enable, Disable, Show and Hide become events for views.
 * RequestStopSpin asks the spin scheduler for a quick stop, and RequestSkipWin fires the abort-win
 * signal. Init starts the button disabled and hidden, and subscribes to the auto-spin model so
 * that cancelling autoplay during a spin reveals and enables the button. Dispose removes that
 * subscription and all event subscribers.
 */
using System;
using Raltero.Slots.GameFeatures.Autoplay;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.WinPresentation.System;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.StopButton
{
    public class StopSpinButtonPM : IStopSpinButtonPM, IStopButtonExecutor, IDisposable
    {
        private ISpinScheduler spinScheduler;
        private IAutoSpinModel autospinModel;
        private bool autoSpinDisablesControl;

        private AbortWinPresentationRequestedSignal abortWinPresentationRequestedSignalTrigger;

        public event Action HideRequested;
        public event Action ShowRequested;
        public event Action EnableRequested;
        public event Action DisableRequested;

        [Inject]
        public void Init(
            ISpinScheduler spinScheduler,
            IAutoSpinModel autospinModel,
            bool autoSpinDisablesControl,
            AbortWinPresentationRequestedSignal trigger)
        {
            this.spinScheduler = spinScheduler;
            this.autoSpinDisablesControl = autoSpinDisablesControl;
            this.autospinModel = autospinModel;
            this.autospinModel.AutoSpinsCancelled += OnAutoSpinsCancelled;
            abortWinPresentationRequestedSignalTrigger = trigger;
            // These events reach only handlers already subscribed when Init runs. A view
            // subscribing later does not receive this initial state.
            Disable();
            Hide();
        }

        public void RequestStopSpin()
        {
            spinScheduler.RequestQuickStop();
        }

        public void RequestSkipWin()
        {
            abortWinPresentationRequestedSignalTrigger.Fire();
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
            // While auto spins run and the flag is set, enabling is dropped without raising
            // EnableRequested. Disable and Hide always go through.
            if (autoSpinDisablesControl && autospinModel.IsAutoSpins)
            {
                return;
            }

            EnableRequested?.Invoke();
        }

        public void Disable()
        {
            DisableRequested?.Invoke();
        }

        public void OnAutoSpinsCancelled()
        {
            // Stopping is offered again only when autoplay is cancelled during a spin. A
            // cancellation between spins leaves the button as it was. Enable still applies its own
            // autoplay check after Show.
            if (spinScheduler.IsSpinning())
            {
                Show();
                Enable();
            }
        }

        public void Dispose()
        {
            autospinModel.AutoSpinsCancelled -= OnAutoSpinsCancelled;
            HideRequested = null;
            ShowRequested = null;
            EnableRequested = null;
            DisableRequested = null;
        }
    }
}
