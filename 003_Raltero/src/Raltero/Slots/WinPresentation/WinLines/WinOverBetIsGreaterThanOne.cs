/*
 * A sequence condition that is met when the total win is strictly more than the current total bet.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.WinPresentation.WinLines
{
    [SPKCondition("WinOverBetIsGreaterThanOne")]
    public class WinOverBetIsGreaterThanOne : ICondition
    {
        private IWinDataProvider winDataProvider;
        private IBetModel betModel;

        [Inject]
        public void Init(IWinDataProvider winDataProvider, IBetModel betModel)
        {
            this.betModel = betModel;
            this.winDataProvider = winDataProvider;
        }

        public bool isMet()
        {
            // Uses float division. A win of 150 on a bet of 100 gives 1.5, which is true, while an
            // equal win gives 1.0, which is false. A zero bet gives Infinity (true) for a positive
            // win and NaN (false) for a zero win.
            return ((float)winDataProvider.TotalWin / (float)betModel.CurrentTotalBet) > 1f;
        }
    }
}
