/*
 * Works out how much the current spin won and the amount to count from. It rolls the balance box
 * up over the configured tier's duration, then starts the win sequence and hands the win-tier
 * presentation the amounts to display. In free spins the shown win is the difference between the
 * current and previous running totals, counted on top of the previous total; outside free spins it
 * is the provider's total win, counted from zero. The presentation receives Complete as its
 * callback, so the task ends only when the presentation reports completion.
 */
using Raltero.Slots.Balance;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Tumbling;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences;
using Raltero.Slots.WinSequence;
using Zenject;
using Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney;

namespace Raltero.Slots.WinTiersSystem
{
	
	[SPKTask("MMShowWinTierTask")]
	[SPKParameter("WinTier", typeof(WinTiers), Index = 0)]
	[SPKParameter("OutroTimeDelay", typeof(float), Index = 1)]
	[SPKParameter("AcummulateTumblingWin", typeof(bool), Index = 2)]
	[SPKParameter("Should not update balance box", typeof(bool), Index = 3)]
	[SPKParameter("Remove basegame win", typeof(bool), Index = 4)]
	public class MMShowWinTierTask : AbstractTask
	{
		private WinTiers _tier;
		private float _outroTimeDelay;
		private IWinDataProvider _winDataProvider;
		private IWinTiersPresentation _winTiersPresentation;
		private WinTiersModel _winTiersModel;
		private IFreeSpinsModel _freeSpinsModel;
		private ISpinDataProvider _spinDataProvider;
		private IBalanceBoxExecutor _balanceBoxExecutor;
		private bool _shouldAccumulateTumblingWin;
		private ITumblingReelsConfig _tumblingReelsConfig;
		private bool _shouldNotUpdateBalanceBox;
		private bool _shouldRemoveBaseGameWin;
		private IMMMagicScatterPresenter _iMMMagicScatterPresenter;
		private IWinSequenceModel _winSequenceModel;
		private IBetModel _betModel;

		public MMShowWinTierTask(bool shouldAccumulateTumblingWin, WinTiers tier, float outroTimeDelay, 
			IWinTiersPresentation winTiersPresentation, ISpinDataProvider spinDataProvider,
			WinTiersModel winTiersModel, IWinDataProvider winDataProvider, IFreeSpinsModel freeSpinsModel,
			IBalanceBoxExecutor balanceBoxExecutor, [InjectOptional] ITumblingReelsConfig tumblingReelsConfig, 
			IMMMagicScatterPresenter iMMMagicScatterPresenter, IWinSequenceModel winSequenceModel,
			bool shouldNotUpdateBalanceBox, bool shouldRemoveBaseGameWin, IBetModel betModel)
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
			_iMMMagicScatterPresenter = iMMMagicScatterPresenter;
			_winSequenceModel = winSequenceModel;
			_betModel = betModel;
		}

		public override void Execute()
		{
			var isFreeSpins = _freeSpinsModel.IsInFreespins || _freeSpinsModel.IsExitingFreeSpins;
			// Exiting free spins counts as free spins, so the final free-spin win is still
			// measured against the previous running total rather than the provider's total win.
			long targetAmount = isFreeSpins ? _freeSpinsModel.GetRunningTotalWin() - _freeSpinsModel.LastSpinRunningTotalWin() : _winDataProvider.TotalWin;
			long startingAmount = isFreeSpins ? _freeSpinsModel.LastSpinRunningTotalWin() : 0;

			// The base-game win is removed before the balance rollup; if the running total
			// includes it, the later free-spins step adds it back for the presentation. For
			// example, last total 800 and base 300 give a rollup starting at 500 while the
			// presentation starts at 800.
			if (_shouldRemoveBaseGameWin)
			{
				startingAmount -= _freeSpinsModel.BaseGameTotalWin;
			}

			if (!_shouldNotUpdateBalanceBox)
			{
				_balanceBoxExecutor.ShowBalanceRollup(targetAmount, startingAmount, _winTiersModel.GetTotalDurationForTier(_tier),
					() => { });
			}
			
			if (isFreeSpins && _freeSpinsModel.RunningTotalShouldIncludeBaseGameWin)
			{
				startingAmount += _freeSpinsModel.BaseGameTotalWin;
			}

			// The tumbling config is optional and may be null. After a tumbling previous spin, the
			// start shifts so the count ends at the accumulated tumbling win: accumulated 300,
			// target 100 and start 0 give start 200 and end 300.
			if (_tumblingReelsConfig != null && _shouldAccumulateTumblingWin && WasPreviousTumblingSpin())
			{
				startingAmount += _winDataProvider.AcummulatedTumblingWin - targetAmount;
			}

			// In the respins game state, the amount shown comes from the magic scatter presenter
			// view's accumulated prize, not from the win provider.
			if (_spinDataProvider.CurrentSpinResult.GameState == "RESPINS")
			{
				targetAmount = long.Parse(_spinDataProvider.CurrentSpinResult.GameSpecificValues["respinsTotalWin"].ToString());
				targetAmount = _iMMMagicScatterPresenter.View.GetAccumulatedPrize();
			}

			// The tier shown is chosen from the win-to-bet ratio, and the configured tier only
			// sets the balance rollup duration; a target of 500 on a bet of 50 gives a ratio of
			// 10. A zero bet makes this float division yield infinity or NaN rather than throw.
			float ratio = (float) targetAmount / (float) _betModel.CurrentTotalBet;
			WinTiers tierToShow = _winTiersModel.GetTierForWin(ratio);
			
			_winSequenceModel.StartWinSequence();
			_winTiersPresentation.ShowWin(tierToShow, startingAmount, startingAmount + targetAmount, _outroTimeDelay, Complete);
		}

		/// <summary>
		/// False when there is no previous spin result, for example on the first spin.
		/// </summary>
		private bool WasPreviousTumblingSpin()
		{
			return _spinDataProvider.PreviousSpinResult != null && _spinDataProvider.PreviousSpinResult.TumblingOccurs;
		}
	}
}
