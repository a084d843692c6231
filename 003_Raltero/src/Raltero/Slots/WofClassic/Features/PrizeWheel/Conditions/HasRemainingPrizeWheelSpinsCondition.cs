/*
 * Condition that holds while the prize wheel model still has spins to dispatch. It is false once
 * every spin has been taken, and also when no prize data arrived, since the count is then 0.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Model;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Conditions
{
    [SPKCondition("HasRemainingPrizeWheelSpins")]
    public class HasRemainingPrizeWheelSpinsCondition : ICondition
    {
        private readonly IPrizeWheelModel _prizeWheelModel;

        public HasRemainingPrizeWheelSpinsCondition(IPrizeWheelModel prizeWheelModel)
        {
            _prizeWheelModel = prizeWheelModel;
        }

        public bool isMet()
        {
            return _prizeWheelModel.PrizesRemaining > 0;
        }
    }
}
