/*
 * Computes the balance a view should display while wins are presented, and relays show and hide
 * requests. Three sources feed UpdateDisplayedBalance: plain balance changes (ignored during free
 * spins), the win count-up amount, and big-win increments. The last two are added on top of the
 * stored balance, so the display runs ahead of the model. Init must run before any handler, since
 * it stores the models and subscribes; Dispose unsubscribes and clears every event.
 */
using Raltero.Slots.WinPresentation.Features.BigWin;
using System;
using Raltero.Modules.Games;
using Raltero.Services.NetworkServices;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.WinPresentation.Features.WinCountUp;
using Raltero.Slots.WinSequence;
using Zenject;

namespace Raltero.Slots.Balance.View
{
    public class BalancePM : IBalancePM, IDisposable
    {
        private IWinCountUpModel winCountUpModel;
        private IFreeSpinsModel freeSpinsModel;
        private IBalanceModel balanceModel;
        private IBigWinConfigModel bigWinConfigModel;
        private IBigWinPresentationModel bigWinPresentationModel;

        public event Action<long> UpdateDisplayedBalance;
        public event Action SetVisibleRequested;
        public event Action SetInvisibleRequested;

        public long CurrentBalance => balanceModel.Balance;

        [Inject]
        public void Init(IBalanceModel balanceModel,
                        IWinCountUpModel winCountUpModel,
                        IBigWinPresentationModel bigWinPresentationModel,
                        IFreeSpinsModel freeSpinsModel,
                        IBigWinConfigModel bigWinConfigModel)
        {
            this.balanceModel = balanceModel;
            this.winCountUpModel = winCountUpModel;
            this.bigWinConfigModel = bigWinConfigModel;
            this.bigWinPresentationModel = bigWinPresentationModel;

            winCountUpModel.CurrentCountUpWinAmountUpdated += OnCurrentCountUpWinAmountUpdated;
            this.balanceModel.BalanceUpdated += OnBalanceUpdated;
            bigWinPresentationModel.ValueUpdated += OnBigWinValueUpdated;
            this.freeSpinsModel = freeSpinsModel;
        }

        /// <summary>
        /// The exit phase counts too, so a count-up shown while leaving free spins still includes
        /// the accumulated free-spin win.
        /// </summary>
        private bool IsUsingFreeSpinsValues() => freeSpinsModel.IsInFreespins || freeSpinsModel.IsExitingFreeSpins;

        private void OnBigWinValueUpdated(long increment)
        {
            if (increment > 0)
            {
                var currentBalance = balanceModel.Balance;
                // Example: balance 10,000, increment 2,500 and a last-spin running total of 4,000
                // give 16,500 when StartFromAccumulatedWinInFreespins is false, or 12,500 when it
                // is true. Zero or negative increments emit nothing.
                var runningTotal = increment + currentBalance;
                if (!bigWinConfigModel.StartFromAccumulatedWinInFreespins)
                {
                    runningTotal += freeSpinsModel.LastSpinRunningTotalWin();
                }

                UpdateDisplayedBalance?.Invoke(runningTotal);
            }
        }

        private void OnCurrentCountUpWinAmountUpdated()
        {
            if (winCountUpModel.CurrentCountUpWinAmount > 0)
            {
                // Example: a count-up of 500 on balance 10,000 shows 13,500 during free spins with
                // a running total of 3,000, and 10,500 outside them.
                var startingBalance = IsUsingFreeSpinsValues() ? CurrentFreeSpinsBalance() : balanceModel.Balance;
                var runningTotal = winCountUpModel.CurrentCountUpWinAmount + startingBalance;
                UpdateDisplayedBalance?.Invoke(runningTotal);
            }
        }

        private long CurrentFreeSpinsBalance()
        {
            return balanceModel.Balance + freeSpinsModel.LastSpinRunningTotalWin();
        }

        private void OnBalanceUpdated(long oldBalance, long newBalance, BalanceType balanceType = BalanceType.token)
        {
            // During free spins, model updates are not shown, so the display stays driven by
            // count-ups. The exiting phase is not checked here, so updates then are shown.
            if (!freeSpinsModel.IsInFreespins)
            {
                UpdateDisplayedBalance?.Invoke(newBalance);
            }
        }

        public void ShowBalance() => SetVisibleRequested?.Invoke();

        public void HideBalance() => SetInvisibleRequested?.Invoke();

        public void Dispose()
        {
            winCountUpModel.CurrentCountUpWinAmountUpdated -= OnCurrentCountUpWinAmountUpdated;
            balanceModel.BalanceUpdated -= OnBalanceUpdated;
            bigWinPresentationModel.ValueUpdated -= OnBigWinValueUpdated;
            balanceModel = null;

            UpdateDisplayedBalance = null;
            SetVisibleRequested = null;
            SetInvisibleRequested = null;
        }
    }
}
