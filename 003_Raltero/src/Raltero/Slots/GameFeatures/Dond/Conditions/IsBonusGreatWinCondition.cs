/*
 * Met when the controller's final deal offer, measured in coin values of the current bet, is
 * strictly above 200; with no final deal it is not met.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("IsBonusGreatWin")]
    public class IsBonusGreatWinCondition : ICondition
    {
        private readonly IBetModel _betModel;
        private readonly DondMiniGameController _dondMiniGameController;

        public IsBonusGreatWinCondition(IBetModel betModel, DondMiniGameController dondMiniGameController)
        {
            _betModel = betModel;
            _dondMiniGameController = dondMiniGameController;
        }

        public bool isMet()
        {
            // Example: an offer of 50000 at coin value 100 gives 500, so true; an offer of 20000
            // gives exactly 200, which fails the strict test.
            if (_dondMiniGameController.FinalDeal != null
                && _dondMiniGameController.FinalDeal.offer / _betModel.CurrentCoinValue > 200)
            {
                return true;
            }

            return false;
        }
    }
}
