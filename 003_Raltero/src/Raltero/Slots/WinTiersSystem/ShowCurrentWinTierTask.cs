/*
 * Sequence task that works out the tier for the current win's multiple of bet. It starts a
 * balance-box rollup lasting that tier's total duration, then hands the tier with start and end
 * amounts to the win-tiers presentation. The presentation calls Complete when it finishes. During
 * free spins, or while leaving them, the amounts come from the free-spins running totals instead
 * of the single spin win. With no win the task completes at once.
 */
using Raltero.Slots.Balance;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.WinTiersSystem
{
    [SPKTask("ShowCurrentWinTierTask")]
    public class ShowCurrentWinTierTask : AbstractTask
    {
        private WinTiersModel _winTiersModel;
        
        private IFreeSpinsModel _freeSpinsModel;
        private IWinDataProvider _winDataProvider;
        private ISpinDataProvider _spinDataProvider;
        private IBalanceBoxExecutor _balanceBoxExecutor;
      
        private IWinTiersPresentation _winTiersPresentation;

        public ShowCurrentWinTierTask(WinTiersModel winTiersModel, IFreeSpinsModel freeSpinsModel,
            IWinDataProvider winDataProvider, IBalanceBoxExecutor balanceBoxExecutor,
            IWinTiersPresentation winTiersPresentation)
        {
            _winTiersModel = winTiersModel;
            _freeSpinsModel = freeSpinsModel;
            _winDataProvider = winDataProvider;
            _balanceBoxExecutor = balanceBoxExecutor;
            _winTiersPresentation = winTiersPresentation;
        }

        public override void Execute()
        {
            if (_winDataProvider.HasWin())
            {
                WinTiers tier = _winTiersModel.GetTierForWin(_winDataProvider.GetWinAsMultipleOfBet());
                bool isFreespinsWin = _freeSpinsModel.IsInFreespins || _freeSpinsModel.IsExitingFreeSpins;
                // In free spins the tier amount is only this spin's addition to the running total.
                // For example, a running total of 1500 after a previous total of 1200 gives 300,
                // and the rollup starts from 1200.
                long tierWinAmount = isFreespinsWin ? (_freeSpinsModel.GetRunningTotalWin() - _freeSpinsModel.LastSpinRunningTotalWin()) : _winDataProvider.TotalWin;
                long runningTotal = isFreespinsWin ? _freeSpinsModel.LastSpinRunningTotalWin() : 0;
                _balanceBoxExecutor.ShowBalanceRollup(tierWinAmount, runningTotal, _winTiersModel.GetTotalDurationForTier(tier), () => { });
                // Base-game win is added only after the balance rollup has been started. It raises
                // the presented start and end but not the balance box's start.
                if (isFreespinsWin && _freeSpinsModel.RunningTotalShouldIncludeBaseGameWin)
                {
                    runningTotal += _freeSpinsModel.BaseGameTotalWin;
                }
                
                // The end is start plus tier amount, and the outro delay is passed as 0.
                _winTiersPresentation.ShowWin(tier, runningTotal, tierWinAmount + runningTotal, 0, Complete);
            }
            else
            {
                Complete();
            }
        }
    }
}
