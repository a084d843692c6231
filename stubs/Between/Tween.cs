// Stand-in for Between (tween library): Tween<T> driven by Update(seconds) with Start/Stop/Reset, EaseFunc, Ease, TimerTween, IntTween, FloatTween, Vector2Tween.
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
    /// A new tween runs; Stop pauses it, Start resumes it and Reset puts it back at its start.
    /// ValueUpdated gets each new value; Completed fires once per run, with the seconds left over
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

        public bool Running { get; private set; }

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
            Running = true;
        }

        public void Start()
        {
            if (!_complete)
            {
                Running = true;
            }
        }

        public void Stop()
        {
            Running = false;
        }

        public void Reset()
        {
            _elapsed = 0f;
            _complete = false;
            Value = _start;
        }

        public void Update(float deltaSeconds)
        {
            if (_complete || !Running)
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
                Running = false;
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

    public class FloatTween : Between.Tween<float>
    {
        public FloatTween(float start, float end, float duration, Between.EaseFunc ease = null)
            : base(start, end, duration, (from, to, percent) => from + (to - from) * percent, ease) { }
    }

    /// <summary>Rounds to the nearest whole number at each step.</summary>
    public class IntTween : Between.Tween<int>
    {
        public IntTween(int start, int end, float duration, Between.EaseFunc ease = null)
            : base(start, end, duration, (from, to, percent) => (int)Math.Round(from + (to - from) * (double)percent), ease) { }
    }

    public class Vector2Tween : Between.Tween<UnityEngine.Vector2>
    {
        public Vector2Tween(UnityEngine.Vector2 start, UnityEngine.Vector2 end, float duration, Between.EaseFunc ease = null)
            : base(start, end, duration, (from, to, percent) => from + (to - from) * percent, ease) { }
    }
}
