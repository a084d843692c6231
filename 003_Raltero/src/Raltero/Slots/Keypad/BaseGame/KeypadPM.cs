/*
 * Turns keypad commands into events for the view. Each public method raises its one matching event
 * and does nothing when no listener is attached. Dispose clears the listeners of all six events.
 */
using System;
using Raltero.Slots.GameIntegration.Model;

namespace Raltero.Slots.Keypad.BaseGame
{
    public class KeypadPM : IKeypadExecutor, IKeypadPM, IDisposable
    {
        public event Action HideRequested;
        public event Action ShowRequested;
        public event Action HideStopButtonRequested;
        public event Action ShowStopButtonRequested;
        public event Action DisableRequested;
        public event Action EnableRequested;

        public KeypadPM(IGamePauseModel pauseModel)
        {
            // Pausing disables and resuming enables the keypad through the same events the
            // executor's Disable and Enable raise. The view therefore cannot tell a pause apart
            // from an explicit disable.
            pauseModel.GamePaused += Disable;
            pauseModel.GameResumed += Enable;
        }

        public void Hide()
        {
            HideRequested?.Invoke();
        }

        public void Show()
        {
            ShowRequested?.Invoke();
        }

        public void HideStopButton()
        {
            HideStopButtonRequested?.Invoke();
        }

        public void ShowStopButton()
        {
            ShowStopButtonRequested?.Invoke();
        }

        public void Disable()
        {
            DisableRequested?.Invoke();
        }

        public void Enable()
        {
            EnableRequested?.Invoke();
        }

        public void Dispose()
        {
            HideRequested = null;
            ShowRequested = null;
            HideStopButtonRequested = null;
            ShowStopButtonRequested = null;
            DisableRequested = null;
            EnableRequested = null;

        }
    }
}
