/*
 * Presentation model for the free spins keypad. Executor calls become events for the view: showing
 * and hiding the keypad, enabling the spin button, and swapping the spin button with the remaining
 * free spins counter. A pause disables the spin button and a resume enables it.
 */
using System;
using Raltero.Slots.GameIntegration.Model;

namespace Raltero.Slots.Keypad.Freespins
{
    public class FreeSpinsKeypadPM : IFreeSpinsKeypadExecutor, IFreeSpinsKeypadPM, IDisposable
    {
        public event Action HideRequested;
        public event Action ShowRequested;
        public event Action<bool> UpdateSpinButtonEnabled;
        public event Action<bool> OnSwapFSButtonWithFSCounter;

        private readonly IGamePauseModel _pauseModel;

        public FreeSpinsKeypadPM(IGamePauseModel pauseModel)
        {
            _pauseModel = pauseModel;
            pauseModel.GamePaused += DisableSpinButton;
            pauseModel.GameResumed += EnableSpinButton;
        }

        public void Hide()
        {
            HideRequested?.Invoke();
        }

        public void Show()
        {
            ShowRequested?.Invoke();
        }

        public void DisableSpinButton()
        {
            UpdateSpinButtonEnabled?.Invoke(false);
        }

        public void EnableSpinButton()
        {
            UpdateSpinButtonEnabled?.Invoke(true);
        }
        public void SwapFSButtonWithFSCounter()
        {
            // True means the counter replaces the spin button; SwapFGCounterWithFSButton sends
            // false to bring the button back.
            OnSwapFSButtonWithFSCounter?.Invoke(true);
        }
        public void SwapFGCounterWithFSButton()
        {
            OnSwapFSButtonWithFSCounter?.Invoke(false);
        }
        public void Dispose()
        {
            // Unsubscribing needs the pause model, which is why the constructor keeps it in a
            // field.
            _pauseModel.GamePaused -= DisableSpinButton;
            _pauseModel.GameResumed -= EnableSpinButton;
            HideRequested = null;
            ShowRequested = null;
            UpdateSpinButtonEnabled = null;
            OnSwapFSButtonWithFSCounter = null;
        }
    }
}
