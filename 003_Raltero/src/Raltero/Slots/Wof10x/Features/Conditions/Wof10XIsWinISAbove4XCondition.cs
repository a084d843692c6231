/*
 * A sequence condition that is met when there is a win and the total win is strictly more than
 * four times the current total bet.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.Wof10x.Features.Conditions
{
    [SPKCondition("Wof10XIsWinISAbove4X")]
    public class Wof10XIsWinISAbove4XCondition : ICondition
    {
        IWinDataProvider _winDataProvider;
        IBetModel _betModel;

        [Inject]
        public Wof10XIsWinISAbove4XCondition(IWinDataProvider winDataModel, IBetModel betModel)
        {
            _winDataProvider = winDataModel;
            _betModel = betModel;
        }

        public bool isMet()
        {
            bool isMet = false;
            // HasWin is checked first, so no division is done when there is no win. A win of 400
            // on a bet of 100 gives exactly 4, which is false, while 401 gives 4.01, which is
            // true.
            if (_winDataProvider.HasWin() && ((float)_winDataProvider.TotalWin / (float)_betModel.CurrentTotalBet) > 4f)
                return true;
            return isMet;
        }
    }
}
