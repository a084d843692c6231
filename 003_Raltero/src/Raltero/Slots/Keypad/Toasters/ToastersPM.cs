/*
 * Relays four toaster-group commands, which the installer exposes as delegates, to subscribers as
 * events: each public method raises its matching event if anyone listens. Dispose clears all four
 * subscriber lists so no listener stays reachable through this object.
 */
using System;

namespace Raltero.Slots.Keypad.Toasters
{
    public class ToastersPM : IToastersPM, IDisposable
    {
        public event Action OnShowFreeSpinsToasters;
        public event Action OnShowNormalToasters;
        public event Action OnHideToasters;
        public event Action OnShowToasters;

        public void ShowFreeGamesToasters()
        {
            OnShowFreeSpinsToasters?.Invoke();
        }

        public void ShowNormalGamesToasters()
        {
            OnShowNormalToasters?.Invoke();
        }

        public void HideToasters()
        {
            OnHideToasters?.Invoke();
        }

        public void ShowToasters()
        {
            OnShowToasters?.Invoke();
        }

        public void Dispose()
        {
            OnShowFreeSpinsToasters = null;
            OnShowNormalToasters = null;
            OnHideToasters = null;
            OnShowToasters = null;
        }
    }
}
