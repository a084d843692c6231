/*
 * On Show, raises the free spins total win for the view. It prefers the running total stored in
 * the free spins model's game specific values and otherwise uses the win data provider's total
 * win. Reset raises a request to clear the display. Nothing is sent on model updates; the executor
 * must call Show.
 */
using System;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.Keypad.Freespins.TotalWin
{
    public class FreeSpinsTotalWinPM : IFreeSpinsTotalWinPM, IFreeSpinsTotalWinExecutor, IDisposable
    {
        public event Action<long> ShowTotalWin;
        public event Action ResetRequested;

        private IFreeSpinsModel provider;
        private IWinDataProvider winDataProvider;

        #region IMPLEMENTED METHODS
        [Inject]
        public void Init(IFreeSpinsModel freeSpinsDataProvider, IWinDataProvider winDataProvider)
        {
            provider = freeSpinsDataProvider;
            this.winDataProvider = winDataProvider;
        }

        public void Show()
        {
            if (provider.GameSpecificValues.ContainsKey(FreespinsValues.runningTotalWin.ToString()) &&
                provider.GameSpecificValues[FreespinsValues.runningTotalWin.ToString()] != null)
            {
                // This is a direct cast, not Convert, so the stored object must be a boxed long.
                // Any other boxed type, such as a boxed int, makes the cast throw
                // InvalidCastException.
                long value = (long)provider.GameSpecificValues[FreespinsValues.runningTotalWin.ToString()];

                ShowTotalWin?.Invoke(value);
            }
            else
            {
                ShowTotalWin?.Invoke(winDataProvider.TotalWin);
            }
        }

        #endregion

        public void Reset()
        {
            ResetRequested?.Invoke();
        }

        public void Dispose()
        {
            ShowTotalWin = null;
            ResetRequested = null;
        }
    }
}
