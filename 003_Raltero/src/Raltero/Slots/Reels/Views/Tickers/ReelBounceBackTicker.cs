/*
 * Moves the reel back over StopSeconds along config.StopEvaluate, starting from
 * SlowDownTileOffset. The final tick moves whatever remains, so the total backward move equals
 * that offset.
 */
using System;
using Raltero.Slots.Reels.Data;
using UnityEngine;

namespace Raltero.Slots.Reels.Views.Tickers
{
    public class ReelBounceBackTicker : AbstractReelTicker
    {
        float totalSeconds;

        float slowDownDistance;

        public ReelBounceBackTicker(Action<float> movementTickFunction) : base(movementTickFunction)
        {
        }

        public override void Start(IReelSpinAnimationConfig config)
        {
            base.Start(config);

            secondsLeft = config.StopSeconds;
            slowDownDistance = config.SlowDownTileOffset;

            totalSeconds = 0;
        }

        public void Tick(float deltaSeconds)
        {
            var deltaSecondsForThisState = ApplyDeltaToTimeRemaining(deltaSeconds);

            if (stateIsCompletedThisTick)
            {
                movementTickFunction(-slowDownDistance);
                Complete();
                return;
            }

            totalSeconds += deltaSecondsForThisState;

            // Stop times under 0.0001 s count as finished. The remaining distance becomes the
            // curve value and the difference is moved: remaining 0.3 with a curve value of 0.1
            // moves 0.2.
            var tCompleteness = config.StopSeconds < 0.0001f ? 1 : totalSeconds / config.StopSeconds;
            var newDistance = slowDownDistance - config.StopEvaluate(tCompleteness);

            slowDownDistance -= newDistance;

            movementTickFunction(-newDistance);
        }
    }
}
