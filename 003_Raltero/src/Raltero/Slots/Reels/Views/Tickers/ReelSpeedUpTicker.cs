/*
 * Runs the speed-up phase of a reel spin as a two-state ticker: Start selects a delay state or the
 * speed-up state, and Tick calls whichever is selected. When the delay ends, the leftover time
 * from that tick goes straight into the speed-up, so the frame's time is not lost. The speed-up
 * scales the configured tiles per second by an evaluated curve and feeds the movement function
 * until the ticker completes.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Reels.Views.Tickers
{
    /// <summary>
    /// Accelerates reel spinning over a time period (in seconds), optionally after a delay
    /// </summary>
    public class ReelSpeedUpTicker : AbstractReelTicker
    {
        private Action<float> selectedTickAction;

        public ReelSpeedUpTicker(Action<float> movementTickFunction) : base(movementTickFunction)
        {
        }

        public override void Start(Data.IReelSpinAnimationConfig config)
        {
            base.Start(config);

            if (config.SpeedUpDelaySeconds > 0)
            {
                secondsLeft = config.SpeedUpDelaySeconds;
                selectedTickAction = internalDelay;
            }
            else
            {
                secondsLeft = config.SpeedUpSeconds;
                selectedTickAction = internalSpeedUp;
            }
        }

        public void Tick(float deltaSeconds)
        {
            // Before Start, no action is selected and ticks do nothing.
            if (selectedTickAction != null)
                selectedTickAction(deltaSeconds);
        }

        public void internalDelay(float deltaSeconds)
        {
            ApplyDeltaToTimeRemaining(deltaSeconds);

            if (stateIsCompletedThisTick)
            {
                stateIsCompletedThisTick = false;
                secondsLeft = config.SpeedUpSeconds;
                selectedTickAction = internalSpeedUp;
                internalSpeedUp(remainderSeconds);
            }
        }
    
        public void internalSpeedUp(float deltaSeconds)
        {
            var normalizedDelta = ApplyDeltaToTimeRemaining(deltaSeconds);
            
            //Evaluate how far into speedup we are to get linear interpolated speed
            var evaluationFactor = 1 - (secondsLeft / config.SpeedUpSeconds);
            float speed = config.SpinningTilesPerSecond * config.SpeedUpEvaluate(evaluationFactor);

            // A NaN speed, which a zero SpeedUpSeconds can produce, is replaced by 0 so the
            // movement function gets a valid distance.
            if (float.IsNaN(speed))
            {
                speed = 0;
            }
            
            movementTickFunction(speed * normalizedDelta);

            if (stateIsCompletedThisTick)
            {
                Complete();
            }
        }

        public void QuickStop()
        {
            Complete();
        }
    }
}
