/*
 * Holds when exactly one spin is left, meaning the next dispatch takes the final prize; with three
 * prizes it becomes true after two dispatches.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Model;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Conditions
{
    [SPKCondition("IsLastSpinWheel")]
    public class IsLastSpinWheelCondition : ICondition
    {
        private readonly IPrizeWheelModel _prizeWheelModel;

        public IsLastSpinWheelCondition(IPrizeWheelModel prizeWheelModel)
        {
            _prizeWheelModel = prizeWheelModel;
        }

        public bool isMet()
        {
            return _prizeWheelModel.PrizesRemaining == 1;        
        }
    }
}
