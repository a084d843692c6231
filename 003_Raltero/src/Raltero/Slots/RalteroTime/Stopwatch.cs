/*
 * Owns the running alarms and ticks them each frame with the delta from the injected ITime. Each
 * alarm made by GetTimerFor starts at once and removes itself from the list when it completes.
 */
using System.Collections.Generic;
using Zenject;

namespace Raltero.Slots.RalteroTime
{
    public class Stopwatch : IStopwatch, ITickable
    {
        [Inject] public ITime time;
        protected List<Alarm> alarms;

        public Stopwatch()
        {
            alarms = new List<Alarm>();
        }

        public Alarm GetTimerFor(float totalTimeSeconds)
        {
            var alarm = new Alarm(totalTimeSeconds);
            alarm.OnComplete += () => { alarms.Remove(alarm); };
            alarms.Add(alarm);
            return alarm;
        }

        public void Tick()
        {
            if (alarms.Count < 1)
                return;

            // Iterates over a copy because a completing alarm removes itself from alarms during
            // the loop.
            foreach (var i in new List<Alarm>(alarms))
            {
                i.Tick(time.GetTimeDeltaInSeconds());
            }
        }

        public void Destroy()
        {
            foreach (var i in alarms)
            {
                i.Destroy();
            }

            alarms.Clear();
        }
    }
}
