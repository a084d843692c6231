/*
 * A sequence condition that is true when exactly one queued wheel spin remains.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Conditions
{
    [SPKCondition("Wof10xIsLastSpinWheel")]
    public class Wof2x4xIsLastSpinWheelCondition : ICondition
    {
        private readonly Wof2x4xIPrizeWheelModel _prizeWheelModel;

        public Wof2x4xIsLastSpinWheelCondition(Wof2x4xIPrizeWheelModel prizeWheelModel)
        {
            _prizeWheelModel = prizeWheelModel;
        }

        public bool isMet()
        {
            // The model queues one spin per trigger, so right after a trigger this and the
            // first-spin condition are both true.
            return (_prizeWheelModel.PrizesRemaining == 1);
        }
    }
}
