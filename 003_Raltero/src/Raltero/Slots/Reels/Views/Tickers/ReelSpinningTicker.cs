using System;
using Raltero.Slots.Reels.Data;

namespace Raltero.Slots.Reels.Views.Tickers
{
    /// <summary>
    /// Rolls tiles around.
    /// Stop command can be called at any moment
    /// Minimum spin time valid only if no Stop-signals were received
    /// </summary>
    public class ReelSpinningTicker : AbstractReelTicker
    {
        private bool stopRequested;
        /// <summary>
        /// Counts down only before a stop is requested; a positive remainder means the minimum spin
        /// time has not yet passed.
        /// </summary>
        private float minSeconds;

        public ReelSpinningTicker(Action<float> movementTickFunction) : base(movementTickFunction)
        {
            
        }

        public override void Start(IReelSpinAnimationConfig config)
        {
            base.Start(config);
            stopRequested = false;
            minSeconds = config.MinimumSpinSeconds;
            //Stop delay is timer for spinning time, default is 0
            secondsLeft = 0;
        }

        /// <summary>
        /// Example: StopDelaySeconds 0.3 with 0.5 minimum seconds still left means 0.8 seconds more
        /// of spinning.
        /// </summary>
        public void Stop()
        {
            secondsLeft = config.StopDelaySeconds;
            
            //If we are spinning less than minimum spin time when receiving stop, continue spinning
            if (minSeconds > 0)
                secondsLeft += minSeconds;
            
            stopRequested = true;
        }

        public void QuickStop(IReelSpinAnimationConfig quickstopConfig)
        {
            // Replaces the active config, so spin speed and stop delay come from the quick-stop
            // settings from now on.
            config = quickstopConfig;
            secondsLeft = quickstopConfig.StopDelaySeconds;
            // Drops any minimum spin time that remains.
            minSeconds = 0;
            stopRequested = true;
            // A zero tick moves nothing, but it completes the ticker at once if the quick-stop
            // delay has already run out.
            Tick(0);
        }

        public void Tick(float deltaSeconds)
        {
            float normalizedDelta;
            
            //if minspintime and delay are to overlap, separate them
            if (stopRequested)
            {
                normalizedDelta = ApplyDeltaToTimeRemaining(deltaSeconds);
            }
            else
            {
                normalizedDelta = deltaSeconds;
                // Can go below zero; Stop adds it only when it is still positive.
                minSeconds -= deltaSeconds;
            }

            movementTickFunction(config.SpinningTilesPerSecond * normalizedDelta);
            
            // Ends only after a stop; without one the reel keeps spinning forever.
            if (stopRequested && stateIsCompletedThisTick)
            {
                Complete();
            }
        }
    }
}
