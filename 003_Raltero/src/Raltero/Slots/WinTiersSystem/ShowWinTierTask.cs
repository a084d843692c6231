/*
 * Sequence task that shows a tier fixed by its sequence parameters, unlike ShowCurrentWinTierTask,
 * which picks the tier from the win. It derives a rollup amount and a start total from either the
 * spin win or the free-spins running totals. Flags can lower the start by the base-game win, skip
 * the balance-box rollup, or lift the start so the end shows the whole accumulated tumbling win.
 * The presentation gets the tier, start, end and outro delay, and calls Complete when done.
 */
using Raltero.Slots.Balance;
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Tumbling;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Zenject;

namespace Raltero.Slots.WinTiersSystem
{
    [SPKTask("ShowWinTierTask")]
    [SPKParameter("WinTier", typeof(WinTiers), Index = 0)]
    [SPKParameter("OutroTimeDelay", typeof(float), Index = 1)]
    [SPKParameter("AcummulateTumblingWin", typeof(bool), Index = 2)]
    [SPKParameter("Should not update balance box", typeof(bool), Index = 3)]
    [SPKParameter("Remove basegame win", typeof(bool), Index = 4)]
    public class ShowWinTierTask : AbstractTask
    {
        private WinTiers _tier;
        private float _outroTimeDelay;

        private IWinDataProvider _winDataProvider;
        private IWinTiersPresentation _winTiersPresentation;
        private WinTiersModel _winTiersModel;
        private IFreeSpinsModel _freeSpinsModel;
        private ISpinDataProvider _spinDataProvider;
        private IBalanceBoxExecutor _balanceBoxExecutor;

        /// <summary>
        /// Takes effect only when a tumbling config was injected and the previous spin counts as
        /// tumbling (see WasPreviousTumblingSpin).
        /// </summary>
        private bool _shouldAccumulateTumblingWin;
        
        /// <summary>
        /// Optional injection, so this stays null in games without tumbling reels; only its
        /// presence is checked.
        /// </summary>
        private ITumblingReelsConfig _tumblingReelsConfig;
        
        private bool _shouldNotUpdateBalanceBox;
        private bool _shouldRemoveBaseGameWin;

        public ShowWinTierTask(bool shouldAccumulateTumblingWin, WinTiers tier,
                                float outroTimeDelay, IWinTiersPresentation winTiersPresentation,
                                ISpinDataProvider spinDataProvider,
                                WinTiersModel winTiersModel,
                                IWinDataProvider winDataProvider,
                                IFreeSpinsModel freeSpinsModel,
                                IBalanceBoxExecutor balanceBoxExecutor,
                                [InjectOptional] ITumblingReelsConfig tumblingReelsConfig,
                                bool shouldNotUpdateBalanceBox,
                                bool shouldRemoveBaseGameWin)
        {
            _tier = tier;
            _outroTimeDelay = outroTimeDelay;
            _winTiersPresentation = winTiersPresentation;
            _winTiersModel = winTiersModel;
            _winDataProvider = winDataProvider;
            _freeSpinsModel = freeSpinsModel;
            _balanceBoxExecutor = balanceBoxExecutor;
            _tumblingReelsConfig = tumblingReelsConfig;
            _shouldAccumulateTumblingWin = shouldAccumulateTumblingWin;
            _spinDataProvider = spinDataProvider;
            _shouldNotUpdateBalanceBox = shouldNotUpdateBalanceBox;
            _shouldRemoveBaseGameWin = shouldRemoveBaseGameWin;
        }

        public override void Execute()
        {
            bool isFreespinsWin = _freeSpinsModel.IsInFreespins || _freeSpinsModel.IsExitingFreeSpins;
            // For example, free-spins running totals of 1500 now and 1200 before give a tier
            // amount of 300 and a start of 1200. Outside free spins the start is 0 and the amount
            // is the spin's total win.
            long tierWinAmount = isFreespinsWin ? (_freeSpinsModel.GetRunningTotalWin() - _freeSpinsModel.LastSpinRunningTotalWin()) : _winDataProvider.TotalWin;
            long runningTotal = isFreespinsWin ? _freeSpinsModel.LastSpinRunningTotalWin() : 0;
            // This runs before the rollup call, so the balance box also starts from the reduced
            // total. It does not depend on the free-spins state.
            if (_shouldRemoveBaseGameWin)
            {
                runningTotal -= _freeSpinsModel.BaseGameTotalWin;
            }

            if (!_shouldNotUpdateBalanceBox)
            {
                _balanceBoxExecutor.ShowBalanceRollup(tierWinAmount, runningTotal, _winTiersModel.GetTotalDurationForTier(_tier), () => { });
            }

            // Added after the rollup, so only the presented start and end include it. When both
            // the removal and the inclusion apply, they cancel for the presentation.
            if (isFreespinsWin && _freeSpinsModel.RunningTotalShouldIncludeBaseGameWin)
            {
                runningTotal += _freeSpinsModel.BaseGameTotalWin;
            }

            
            if (_tumblingReelsConfig != null && _shouldAccumulateTumblingWin && WasPreviousTumblingSpin())
            {
                // This moves the start so the end equals the prior start plus the accumulated
                // tumbling win. For example, with a start of 0, an accumulated win of 800 and a
                // tier amount of 300, the start becomes 500 and the end 800, so only the last 300
                // rolls up.
                runningTotal += _winDataProvider.AcummulatedTumblingWin - tierWinAmount;
            }
            _winTiersPresentation.ShowWin(_tier, runningTotal, runningTotal + tierWinAmount, _outroTimeDelay, Complete);
        }

        /// <summary>
        /// A previous spin counts if it tumbled or its game state string equals the FREESPINS enum
        /// name. With no previous result it returns false.
        /// </summary>
        private bool WasPreviousTumblingSpin()
        {
            if(_spinDataProvider.PreviousSpinResult != null)
            {
                return _spinDataProvider.PreviousSpinResult.TumblingOccurs || 
                _spinDataProvider.PreviousSpinResult.GameState == GameModeEnum.FREESPINS.ToString();
            }
            else
            {
               return false;
            }
        }
    }
}
