/*
 * Interpolates a long from a start value to an end value over a set number of seconds as Tick adds
 * up frame deltas, truncating the result to whole units.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.Animation
{
    public class CountUpTween : ICountUpTween
    {
        private long FromValue;
        private long ToValue;
        private double tweenDuration;
        private double tweenPosition;
        private double elapsedTime;

        public double LastTickExcessTime { get; private set; }
        /// <summary>
        /// Truncates toward zero: going from 0 to 10, position 0.35 gives 3.5, which becomes 3.
        /// </summary>
        public long CurrentValue => FromValue + (long)((ToValue - FromValue) * tweenPosition);

        public void Init(long valueFrom, long valueTo, float timeInSeconds)
        {
            FromValue = valueFrom;
            ToValue = valueTo;
            tweenDuration = timeInSeconds;
            tweenPosition = 0d;
            elapsedTime = 0d;
        }

        public long Tick(float deltaTime)
        {
            elapsedTime += deltaTime;

            // Past the end, the overshoot is kept and elapsed time is clamped: with duration 2 and
            // ticks of 1.5 then 1.0, the excess is 0.5 and the position is 1.
            if (IsFinished())
            {
                LastTickExcessTime = elapsedTime - tweenDuration;
                elapsedTime = tweenDuration;
            }

            // A zero duration would make this 0/0, so it goes straight to the end position.
            tweenPosition = tweenDuration > 0d ? elapsedTime / tweenDuration : 1d;

            return CurrentValue;
        }

        public bool IsFinished()
        {
            return elapsedTime >= tweenDuration;
        }
    }
}
