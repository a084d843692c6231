/*
 * Total win model that follows the win count-up. Show starts listening to the count-up model, and
 * each count-up tick raises the last spin's running free spins total plus the amount counted so
 * far. Listening stops when the counted amount equals the win data provider's total win, or when
 * Reset is called. Reset also raises a clear request. The listeningToCountup flag keeps the
 * subscription to one handler however many times Show is called.
 */
using System;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.WinPresentation.Features.WinCountUp;
using Zenject;

namespace Raltero.Slots.Keypad.Freespins.TotalWin
{
    public class FreespinsCountupTotalWinPM : IFreeSpinsTotalWinPM, IFreeSpinsTotalWinExecutor, IDisposable
    {
        public event Action<long> ShowTotalWin;
        public event Action ResetRequested;

        private IFreeSpinsModel provider;
        private IWinDataProvider winDataProvider;
        private IWinCountUpModel countUpModel;
        private bool listeningToCountup;

        #region IMPLEMENTED METHODS
        [Inject]
        public void Init(IFreeSpinsModel freeSpinsDataProvider, IWinDataProvider winDataProvider, IWinCountUpModel countUpModel)
        {
            provider = freeSpinsDataProvider;
            this.winDataProvider = winDataProvider;
            this.countUpModel = countUpModel;
        }

        public void Show()
        {
            AddCountUpListeners();
        }

        #endregion

        #region PRIVATE METHODS

        private void AddCountUpListeners()
        {
            if (!listeningToCountup)
            {
                listeningToCountup = true;
                countUpModel.CurrentCountUpWinAmountUpdated += OnCountupUpdated;
            }
        }

        private void RemoveCountUpListenters()
        {
            if (listeningToCountup)
            {
                listeningToCountup = false;
                countUpModel.CurrentCountUpWinAmountUpdated -= OnCountupUpdated;
            }
        }

        private void OnCountupUpdated()
        {
            // For example, a running total of 500 before this spin with 120 counted so far shows
            // 620.
            ShowTotalWin?.Invoke(provider.LastSpinRunningTotalWin() + countUpModel.CurrentCountUpWinAmount);
            // Listening ends only on exact equality. Until the count-up reaches the total or Reset
            // runs, every tick keeps updating the display.
            if (countUpModel.CurrentCountUpWinAmount == winDataProvider.TotalWin)
            {
                RemoveCountUpListenters();
            }
        }
        #endregion

        public void Reset()
        {
            RemoveCountUpListenters();
            ResetRequested?.Invoke();
        }

        public void Dispose()
        {
            ShowTotalWin = null;
            ResetRequested = null;
        }
    }
}
