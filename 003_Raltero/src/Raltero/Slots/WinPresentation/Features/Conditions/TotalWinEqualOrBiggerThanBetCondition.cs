/*
 * Condition that is met when the spin's total win is at least the current total bet, using
 * providers supplied through Init method injection.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.Conditions
{
    public class TotalWinEqualOrBiggerThanBetCondition : ICondition
    {
        public IWinDataProvider winData;
        public IBetModel betModel;

        [Inject]
        public void Init(IWinDataProvider winData, IBetModel betModel)
        {
            this.winData = winData;
            this.betModel = betModel;
        }

        public bool isMet()
        {
            // Equal values count as met: a win of 100 against a total bet of 100 meets the
            // condition.
            return winData.TotalWin >= betModel.CurrentTotalBet;
        }
    }
}
