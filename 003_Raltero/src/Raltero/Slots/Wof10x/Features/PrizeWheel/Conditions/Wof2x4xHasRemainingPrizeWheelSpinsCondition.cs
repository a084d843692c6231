/*
 * A sequence condition that is true while the prize wheel model still has queued spins to
 * dispatch.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Conditions
{
    [SPKCondition("Wof10xHasRemainingPrizeWheelSpins")]
    public class Wof2x4xHasRemainingPrizeWheelSpinsCondition : ICondition
    {
        private readonly Wof2x4xIPrizeWheelModel _prizeWheelModel;

        public Wof2x4xHasRemainingPrizeWheelSpinsCondition(Wof2x4xIPrizeWheelModel prizeWheelModel)
        {
            _prizeWheelModel = prizeWheelModel;
        }

        public bool isMet()
        {
            // PrizesRemaining is 0 before any wheel trigger, so this is false then.
            return (_prizeWheelModel.PrizesRemaining > 0);
        }
    }
}
