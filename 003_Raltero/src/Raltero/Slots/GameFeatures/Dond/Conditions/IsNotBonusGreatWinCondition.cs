/*
 * Met when a final deal exists and its offer divided by the current coin value is strictly below
 * 200; a null final deal makes it false.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("IsNotBonusGreatWin")]
    public class IsNotBonusGreatWinCondition : ICondition
    {
        private readonly IBetModel _betModel;
        private readonly DondMiniGameController _dondMiniGameController;

        public IsNotBonusGreatWinCondition(IBetModel betModel, DondMiniGameController dondMiniGameController)
        {
            _betModel = betModel;
            _dondMiniGameController = dondMiniGameController;
        }

        public bool isMet()
        {
            // Example: an offer of 10000 at coin value 100 gives 100, so true; 20000 gives exactly
            // 200, which is not below 200 and returns false.
            if (_dondMiniGameController.FinalDeal != null
                && _dondMiniGameController.FinalDeal.offer / _betModel.CurrentCoinValue < 200)
            {
                return true;
            }

            return false;
        }
    }
}
