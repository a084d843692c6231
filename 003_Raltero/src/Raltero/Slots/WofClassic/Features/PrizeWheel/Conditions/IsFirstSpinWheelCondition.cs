/*
 * Holds when no spin has been dispatched since the last prize data arrived, because nothing has
 * yet been removed from the list. With zero prizes, 0 equals 0, so it holds then too.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Model;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Conditions
{
    [SPKCondition("IsFirstSpinWheel")]
    public class IsFirstSpinWheelCondition : ICondition
    {
        private readonly IPrizeWheelModel _prizeWheelModel;

        public IsFirstSpinWheelCondition(IPrizeWheelModel prizeWheelModel)
        {
            _prizeWheelModel = prizeWheelModel;
        }

        public bool isMet()
        {
            return _prizeWheelModel.PrizesRemaining == _prizeWheelModel.TotalPrizes;
        }
    }
}
