/*
 * Presentation model behind the win box, re-raising each executor call as the matching event for
 * the view. If a win-tiers presentation is bound, its win-amount updates are also routed through
 * ShowWinAmount. Dispose unsubscribes from it and clears all events.
 */
using System;
using Raltero.Slots.WinTiersSystem;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.Win
{
    public class WinBoxPM : IWinBoxPM, IWinBoxExecutor, IDisposable
    {
        private IWinTiersPresentation _winTiersPresentation;

        public event Action<long> OnShowWinAmount;
        public event Action OnClearWinAmount;
        public event Action OnShowGoodLuckImage;
        public event Action OnHideGoodLuckImage;

        /// <summary>
        /// InjectOptional allows construction without a win-tiers presentation. The field then
        /// stays null, and Dispose checks for that before unsubscribing.
        /// </summary>
        public WinBoxPM([InjectOptional] IWinTiersPresentation winTiersPresentation)
        {
            if (winTiersPresentation != null)
            {
                _winTiersPresentation = winTiersPresentation;
                _winTiersPresentation.OnWinAmountUpdate += WinAmountUpdate;
            }
        }

        public void ShowWinAmount(long winAmount)
        {
            OnShowWinAmount?.Invoke(winAmount);
        }

        public void ClearWinAmount()
        {
            OnClearWinAmount?.Invoke();
        }

        public void ShowGoodLuckImage()
        {
            OnShowGoodLuckImage?.Invoke();
        }

        public void HideGoodLuckImage()
        {
            OnHideGoodLuckImage?.Invoke();
        }

        private void WinAmountUpdate(long winAmount)
        {
            ShowWinAmount(winAmount);
        }

        public void Dispose()
        {
            if (_winTiersPresentation != null)
            {
                _winTiersPresentation.OnWinAmountUpdate -= WinAmountUpdate;
            }

            OnShowWinAmount = null;
            OnClearWinAmount = null;
            OnShowGoodLuckImage = null;
            OnHideGoodLuckImage = null;
        }
    }
}
