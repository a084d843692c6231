/*
 * A countdown timer advanced by Tick with elapsed seconds. While running, it subtracts each delta;
 * once the remaining time reaches zero or below, it raises OnComplete and stops. Pause and Start
 * only toggle whether ticks count, and Destroy removes every handler and stops the timer.
 */
using System;

namespace Raltero.Slots.RalteroTime
{
    public class Alarm
    {
        public event Action OnComplete;

        public float timeRemainingSeconds { get; private set; }

        private bool running;

        public Alarm(float totalTimeSeconds, bool startImmediately = true)
        {
            this.timeRemainingSeconds = totalTimeSeconds;
            this.running = startImmediately;
        }

        public void Tick(float timeDeltaSeconds)
        {
            if (this.running)
            {
                this.timeRemainingSeconds -= timeDeltaSeconds;
                // The remaining time can go below zero: a 1.0 s alarm ticked by 0.4 three times
                // leaves 0.6, then 0.2, then -0.2, and completes on the third tick.
                if (this.timeRemainingSeconds <= 0.0f)
                {
                    this.Complete();
                }
            }
        }

        public void Start()
        {
            this.running = true;
        }

        public void Pause()
        {
            this.running = false;
        }

        void Complete()
        {
            if (OnComplete != null)
                OnComplete();

            this.running = false;
        }

        public void Destroy()
        {
            if (OnComplete != null)
            {
                foreach (var d in OnComplete.GetInvocationList())
                {
                    OnComplete = (Action)Delegate.Remove(OnComplete, d);
                }
            }

            this.running = false;
        }

        protected int GetNumDelegates()
        {
            if (OnComplete == null)
                return 0;
            else
                return OnComplete.GetInvocationList().Length;
        }
    }
}
