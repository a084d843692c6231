/*
 * Moves the reel a given distance in two phases: at full speed until less than the slow-down
 * distance remains, then slowing linearly to zero over SlowDownSeconds. SelectedTickAction holds
 * the current phase; it is null until Start, so Tick does nothing before then.
 */
using System;
using Raltero.Slots.Reels.Data;

namespace Raltero.Slots.Reels.Views.Tickers
{
    public class ReelSlowDownTicker : AbstractReelTicker
    {
        float totalSeconds;

        float totalDistance;
        float distanceLeft;

        float slowDownDistance;

        float lastSpeed;

        Action<float> SelectedTickAction;

        public ReelSlowDownTicker(Action<float> movementTickFunction) : base(movementTickFunction)
        {
        }

        public void Start(float distance, IReelSpinAnimationConfig config)
        {
            base.Start(config);

            totalDistance = distance;

            distanceLeft = totalDistance;

            slowDownDistance = GetSlowDownDistance();

            lastSpeed = config.SpinningTilesPerSecond;

            SelectedTickAction = InternalPreparingForSlowdownTick;
        }

        float GetSlowDownDistance()
        {
            // Distance of a linear stop from full speed: 20 tiles per second over 0.5 s gives 5.
            return config.SpinningTilesPerSecond * config.SlowDownSeconds / 2;
        }

        public void Tick(float deltaSeconds)
        {
            SelectedTickAction?.Invoke(deltaSeconds);
        }

        void InternalPreparingForSlowdownTick(float deltaSeconds)
        {
            var deltaDistance = config.SpinningTilesPerSecond * deltaSeconds;

            distanceLeft -= deltaDistance;

            if (distanceLeft < slowDownDistance)
            {
                StartSlowDown(deltaDistance);
                return;
            }

            movementTickFunction(deltaDistance);
        }

        void InternalSlowDownTick(float deltaSeconds)
        {
            var deltaSecondsForThisState = ApplyDeltaToTimeRemaining(deltaSeconds);

            var shouldFinishState = stateIsCompletedThisTick;

            if (!shouldFinishState)
            {
                // Speed falls linearly from lastSpeed at the start to zero at totalSeconds, using
                // the elapsed time after this tick.
                var deltaDistance = (lastSpeed - Linear(totalSeconds - secondsLeft, 0, lastSpeed, totalSeconds)) * deltaSecondsForThisState;

                distanceLeft -= deltaDistance;

                if (distanceLeft <= 0)
                {
                    secondsLeft = 0;
                    distanceLeft = deltaDistance - distanceLeft;
                    shouldFinishState = true;
                }
                else
                {
                    movementTickFunction(deltaDistance);
                }
            }

            // When the phase runs out of time, the distance still left is moved so the reel covers
            // the full distance.
            if (shouldFinishState)
            {
                movementTickFunction(distanceLeft);
                Complete();
            }
        }

        float Linear(float t, float b, float c, float d)
        {
            return c * t / d + b;
        }

        /// <summary>
        /// Splits the tick that crosses the threshold. With speed 20, threshold 5, 6 units left and
        /// a 0.1 s tick, 4 remain, so 1 unit is moved at full speed. The 0.05 s past the threshold
        /// is then run through the slow-down phase.
        /// </summary>
        void StartSlowDown(float deltaDistance)
        {
            deltaDistance -= slowDownDistance - distanceLeft;
            var slowDownDeltaSeconds = (slowDownDistance - distanceLeft) / config.SpinningTilesPerSecond;

            movementTickFunction(deltaDistance);

            ConfigureSlowDownPhase();

            SelectedTickAction(slowDownDeltaSeconds);
        }

        void ConfigureSlowDownPhase()
        {
            distanceLeft = slowDownDistance;
            totalSeconds = config.SlowDownSeconds;
            secondsLeft = totalSeconds;

            lastSpeed = config.SpinningTilesPerSecond;

            SelectedTickAction = InternalSlowDownTick;
        }
    }
}
