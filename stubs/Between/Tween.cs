// Stand-in for Between (tween library): Tween<T> driven by Update(seconds), EaseFunc, Ease, TimerTween.
using System;

namespace Between
{
    /// <summary>Maps elapsed fraction (0..1) to eased fraction.</summary>
    public delegate float EaseFunc(float percent);

    /// <summary>Value between start and end at the given eased fraction.</summary>
    public delegate T LerpFunc<T>(T start, T end, float percent);

    public static class Ease
    {
        public static float Linear(float percent)
        {
            return percent;
        }
    }

    /// <summary>
    /// Moves a value from start to end over duration seconds as Update is fed elapsed time.
    /// ValueUpdated gets each new value; Completed fires once, with the seconds left over
    /// past the end of the duration.
    /// </summary>
    public class Tween<T>
    {
        private readonly LerpFunc<T> _lerp;
        private readonly EaseFunc _ease;
        private readonly T _start;
        private readonly T _end;
        private readonly float _duration;
        private float _elapsed;
        private bool _complete;

        public T Value { get; private set; }

        public event Action<T> ValueUpdated;
        public event Action<float> Completed;

        public Tween(T start, T end, float duration, LerpFunc<T> lerp, EaseFunc ease = null)
        {
            _start = start;
            _end = end;
            _duration = duration;
            _lerp = lerp;
            _ease = ease ?? Ease.Linear;
            Value = start;
        }

        public void Update(float deltaSeconds)
        {
            if (_complete)
            {
                return;
            }

            _elapsed += deltaSeconds;
            float percent = _duration <= 0f ? 1f : Math.Min(_elapsed / _duration, 1f);
            Value = percent >= 1f ? _end : _lerp(_start, _end, _ease(percent));
            ValueUpdated?.Invoke(Value);

            if (percent >= 1f)
            {
                _complete = true;
                Completed?.Invoke(_elapsed - _duration);
            }
        }
    }
}

namespace Between.Unity
{
    /// <summary>Counts elapsed seconds up to the given time; Completed fires when it is reached.</summary>
    public class TimerTween : Between.Tween<float>
    {
        public TimerTween(float seconds)
            : base(0f, seconds, seconds, (start, end, percent) => start + (end - start) * percent) { }
    }
}
