/*
 * A sequence condition that is true while no spin from the latest wheel trigger has been
 * dispatched yet.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Conditions
{
    [SPKCondition("Wof10xIsFirstSpinWheel")]
    public class Wof2x4xIsFirstSpinWheelCondition : ICondition
    {
        private readonly Wof2x4xIPrizeWheelModel _prizeWheelModel;

        public Wof2x4xIsFirstSpinWheelCondition(Wof2x4xIPrizeWheelModel prizeWheelModel)
        {
            _prizeWheelModel = prizeWheelModel;
        }

        public bool isMet()
        {
            // Before any trigger both values are 0, so this is true. After a trigger queues one
            // spin it is 1 == 1, and after that spin is dispatched it is 0 == 1, which is false.
            return (_prizeWheelModel.PrizesRemaining == _prizeWheelModel.TotalPrizes);
        }
    }
}
