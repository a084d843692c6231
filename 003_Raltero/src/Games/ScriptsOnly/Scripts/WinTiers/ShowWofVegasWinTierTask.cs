/*
 * Sequence task that rolls up the balance and plays the configured win-tier presentation. Outside
 * free spins, the amount is the helper's TotalSessionWin, which leaves out bonus feature payouts,
 * and counting starts from 0. Inside free spins, or while exiting them, it shows only this spin's
 * increase in the running total, starting from the previous running total. The task finishes when
 * the presentation invokes Complete.
 */
using Games.ScriptsOnly.Scripts.Services.Providers;
using Raltero.Slots.Balance;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.WinTiersSystem;

namespace Games.ScriptsOnly.Scripts.WinTiers
{
    /// <summary>
    /// Used to show the Win Tier of type configured
    /// </summary>
        [SPKParameter("WinTier", typeof(global::Raltero.Slots.WinTiersSystem.WinTiers), Index = 0)]
        [SPKParameter("OutroTimeDelay", typeof(float), Index = 1)]
        [SPKTask("ShowWofVegasWinTier")]
        public class ShowWofVegasWinTierTask : AbstractTask
        {
            private global::Raltero.Slots.WinTiersSystem.WinTiers _tier;
            private float _outroTimeDelay;
            
            private ISessionWinDataWofVegasHelper _sessionWinDataWofVegasHelper;
            private IWinTiersPresentation _winTiersPresentation;
            private WinTiersModel _winTiersModel;
            private IFreeSpinsModel _freeSpinsModel;
            private ISpinDataProvider _spinDataProvider;
            private IBalanceBoxExecutor _balanceBoxExecutor;


            public ShowWofVegasWinTierTask(global::Raltero.Slots.WinTiersSystem.WinTiers tier, float outroTimeDelay, IWinTiersPresentation winTiersPresentation,
                WinTiersModel winTiersModel, ISessionWinDataWofVegasHelper sessionWinDataWofVegasHelper, 
                IFreeSpinsModel freeSpinsModel, IBalanceBoxExecutor balanceBoxExecutor)
            {
                _tier = tier;
                _outroTimeDelay = outroTimeDelay;
                _winTiersPresentation = winTiersPresentation;
                _winTiersModel = winTiersModel;
                _sessionWinDataWofVegasHelper = sessionWinDataWofVegasHelper;
                _freeSpinsModel = freeSpinsModel;
                _balanceBoxExecutor = balanceBoxExecutor;
            }

            public override void Execute()
            {
                bool isInBonusSpinSequence = _freeSpinsModel.IsInFreespins || _freeSpinsModel.IsExitingFreeSpins;
                // In free spins, the increase is running total minus last spin's running total.
                // For example, 1500 - 1000 gives winToAdd 500 and startWin 1000.
                long winToAdd = isInBonusSpinSequence ? _freeSpinsModel.GetRunningTotalWin() - _freeSpinsModel.LastSpinRunningTotalWin() : _sessionWinDataWofVegasHelper.TotalSessionWin;
                long startWin = isInBonusSpinSequence ? _freeSpinsModel.LastSpinRunningTotalWin() : 0;

                // The balance rollup uses startWin before any base-game offset and runs over the
                // tier's full duration. Its completion callback is empty, so task completion
                // depends only on the presentation below.
                _balanceBoxExecutor.ShowBalanceRollup(winToAdd, startWin, _winTiersModel.GetTotalDurationForTier(_tier), () => { });
                if (isInBonusSpinSequence && _freeSpinsModel.RunningTotalShouldIncludeBaseGameWin)
                {
                    // The offset is applied after the rollup call, so it only shifts the displayed
                    // tier figures. With a base-game win of 200 and the numbers above, the
                    // presentation counts from 1200 to 1700 while the balance rolls 1000 by 500.
                    startWin += _freeSpinsModel.BaseGameTotalWin;
                }

                _winTiersPresentation.ShowWin(_tier, startWin, winToAdd + startWin, _outroTimeDelay, Complete);
            }
        }
}
