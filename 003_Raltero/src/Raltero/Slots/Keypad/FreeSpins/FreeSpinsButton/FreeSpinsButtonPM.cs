/*
 * Relays two free spins moments, spin start and win presentation start, as events. The free spins
 * button view uses them to choose what a tap does. Dispose removes all listeners.
 */
using System;

namespace Raltero.Slots.Keypad.Freespins.FreeSpinsButton
{
    public class FreeSpinsButtonPM : IFreeSpinsButtonPM, IDisposable
    {
        #region IMPLEMENTED FIELDS
        public event Action OnSpinStarted;
        public event Action OnWinPresentationStarted;

        #endregion

        #region IMPLEMENTED METHODS
        public void SpinStarted()
        {
            OnSpinStarted?.Invoke();
        }

        public void WinPresentationStarted()
        {
            OnWinPresentationStarted?.Invoke();
        }
        #endregion
        public void Dispose()
        {
            OnSpinStarted = null;
            OnWinPresentationStarted = null;
        }
    }
}
