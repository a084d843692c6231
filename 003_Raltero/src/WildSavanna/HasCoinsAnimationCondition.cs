/*
 * Sequence condition that checks whether the current win reaches the total bet. The result is
 * compared with the Assert parameter, so the same class can also test the opposite case.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Utils;

namespace WildSavanna
{
    [SPKCondition("HasCoinsAnimation", false)]
    [SPKParameter("Assert", typeof(bool), Index = 0)]
    public class HasCoinsAnimationCondition : ICondition
    {
        private IFreeSpinsModel _freeSpinsModel;
        private IWinDataProvider _winDataProvider;
        private IBetModel _betModel;

        private bool _assert;

        public HasCoinsAnimationCondition(bool assert, IFreeSpinsModel freeSpinsModel, IWinDataProvider winDataProvider, IBetModel betModel)
        {
            _assert = assert;
            _freeSpinsModel = freeSpinsModel;
            _winDataProvider = winDataProvider;
            _betModel = betModel;
        }
        
        public bool isMet()
        {
            // During free spins, or while leaving them, only the last spin's share counts: the
            // running total minus the previous running total, e.g. 1500 - 1000 = 500. Otherwise
            // the provider's TotalWin is used.
            long win = _freeSpinsModel.IsInFreespins || _freeSpinsModel.IsExitingFreeSpins ? _freeSpinsModel.GetRunningTotalWin() - _freeSpinsModel.LastSpinRunningTotalWin() : _winDataProvider.TotalWin;
            // Evaluates as (win >= bet) == _assert; with a bet of 500, a win of 500 meets the
            // condition when Assert is true and fails it when Assert is false.
            return win >= _betModel.CurrentTotalBet == _assert;
        }
    }
}
