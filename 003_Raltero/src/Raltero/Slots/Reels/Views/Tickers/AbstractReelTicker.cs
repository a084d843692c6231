/*
 * Base for the reel's timed movement phases. It holds the animation config, the seconds left in
 * the phase and the callback that moves the reel. It raises Completed with the time a tick
 * overshot the phase, so the next phase can use it.
 */
using System;
using Raltero.Slots.Reels.Data;

namespace Raltero.Slots.Reels.Views.Tickers
{
    public abstract class AbstractReelTicker : IDisposable
    {
        protected IReelSpinAnimationConfig config;

        protected float secondsLeft;
        protected float remainderSeconds;
        protected Action<float> movementTickFunction;

        protected bool stateIsCompletedThisTick;

        public float SecondsLeft => secondsLeft;

        public event Action<float> Completed;

        public AbstractReelTicker(Action<float> movementTickFunction)
        {
            this.movementTickFunction = movementTickFunction;
        }

        public virtual void Start(IReelSpinAnimationConfig config)
        {
            this.config = config;

            stateIsCompletedThisTick = false;
        }

        public void SetReelAnimationConfig(IReelSpinAnimationConfig config)
        {
            this.config = config;
        }

        protected void Complete()
        {
            Completed?.Invoke(remainderSeconds);
        }

        /// <summary>
        /// Clamps a tick to the phase's remaining time. With 0.05 s left and a 0.2 s tick,
        /// secondsLeft becomes -0.15, remainderSeconds 0.15, and 0.05 is returned.
        /// </summary>
        protected float ApplyDeltaToTimeRemaining(float deltaSeconds)
        {
            secondsLeft -= deltaSeconds;

            if (secondsLeft <= 0)
            {
                stateIsCompletedThisTick = true;
                remainderSeconds = Math.Abs(secondsLeft);

                return deltaSeconds - remainderSeconds;
            }
            return deltaSeconds;
        }

        public void Dispose()
        {
            Completed = null;
        }
    }
}
