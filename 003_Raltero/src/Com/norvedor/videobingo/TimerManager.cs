/*
 * Runs one-shot timers from a frame tick. Each registered timer adds Time.deltaTime every tick and
 * fires its callback once the elapsed time reaches its time, after which it is dropped. Removal
 * lags by one tick: Tick marks already-fired timers at its start and removes them at its end, so a
 * timer fired during a tick stays listed until the next one. Callback exceptions are logged rather
 * than passed on, and the timer still counts as fired.
 */
using Raltero;
using System;
using System.Collections.Generic;
using Zenject;

namespace com.norvedor.videobingo
{
    public class TimeManager : ITickable
    {
        /// <summary>
        /// Active timers in insertion order; within a tick they fire in this order.
        /// </summary>
        private List<ITimer> _timers = new List<ITimer>();
        /// <summary>
        /// Scratch list reused every tick for timers that fired on an earlier tick; it is emptied
        /// at the end of Tick.
        /// </summary>
        private List<ITimer> _markForDelete = new List<ITimer>();
        /// <summary>
        /// There is no duplicate check. Adding the same instance twice makes it gain deltaTime
        /// twice per tick, so it fires early, though its callback still runs only once.
        /// </summary>
        public void AddTimer(ITimer timer)
        {
            _timers.Add(timer);
        }

        public void Tick()
        {
            if (_timers.Count > 0)
            {
                for (var i = 0; i < _timers.Count; i++)
                {
                    var timer = _timers[i];

                    // Only timers fired on an earlier tick are marked here, so a timer that fires
                    // in the loop below stays in the list for one more tick.
                    if (timer.isCallbackTriggered)
                    {
                        _markForDelete.Add(timer);
                    }
                }

                // The count is taken before firing, so a timer added from inside a callback is
                // first advanced on the next tick.
                var len = _timers.Count;

                for (var i = 0; i < len; i++)
                {
                    var timer = _timers[i];

                    timer.timeElapsed += UnityEngine.Time.deltaTime;

                    // For example, with time 0.5 and 0.2 s frames, elapsed goes 0.2, 0.4, 0.6, so
                    // the timer fires on the third tick and is removed on the fourth. A time of 0
                    // or less fires on the first tick.
                    if (timer.timeElapsed >= timer.time && !timer.isCallbackTriggered)
                    {
                        timer.triggerCallback();
                    }
                }

                foreach (var timerToDelete in _markForDelete)
                {
                    _timers.Remove(timerToDelete);
                }

                _markForDelete.Clear();
            }
        }
    }


    /// <summary>
    /// Base timer whose firing only sets the flag. A bare VBTimer added to the manager runs no
    /// callback, yet it is still ticked and removed.
    /// </summary>
    public class VBTimer : ITimer
    {
        public float time { get; set; }
        public float timeElapsed { get; set; }
        public bool isCallbackTriggered { get; set; }

        public VBTimer()
        {
            this.isCallbackTriggered = false;
        }

        public virtual void triggerCallback()
        {
            this.isCallbackTriggered = true;
        }
    }

    /// <summary>
    /// Runs the Action and logs any exception, then marks itself fired through the base. A null
    /// callback throws inside the try and is logged the same way.
    /// </summary>
    public class Timer : VBTimer
    {
        public Action callback { get; set; }

        public override void triggerCallback()
        {
            try
            {
                callback();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[Timer: VBTimer]: triggerCallback: Error", e));
            }
            base.triggerCallback();
        }
    }

    /// <summary>
    /// Passes arg to an Action&lt;T&gt; and sets the fired flag itself instead of calling the base,
    /// so the inherited parameterless callback is never invoked.
    /// </summary>
    public class TimerWithCallBackArgs<T> : Timer
    {
        public T arg { get; set; }
        /// <summary>
        /// The new keyword hides the base property, so code that holds this object as a Timer sets
        /// and reads a different callback from this one.
        /// </summary>
        new public Action<T> callback { get; set; }
        public override void triggerCallback()
        {
            try
            {
                callback(this.arg);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[TimerWithCallBackArgs<T>: Timer]: triggerCallback: Error", e));
            }

            this.isCallbackTriggered = true;
        }
    }

    /// <summary>
    /// The same pattern with two arguments, passed in the order arg1, arg2.
    /// </summary>
    public class TimerWithCallBackArgs<T, U> : Timer
    {
        public T arg1 { get; set; }
        public U arg2 { get; set; }
        new public Action<T, U> callback { get; set; }
        public override void triggerCallback()
        {
            try
            {
                callback(this.arg1, this.arg2);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[TimerWithCallBackArgs<T, U>: Timer]: triggerCallback: Error", e));
            }

            this.isCallbackTriggered = true;
        }
    }
}
