/*
 * Measures how long a task takes, in milliseconds of real time, from Execute to Complete.
 * Subclasses that override Execute must call base.Execute to start the timer.
 * LastExecutionMiliseconds is set before base.Complete runs, so it is already updated when
 * base.Complete runs.
 */
using UnityEngine;

namespace Raltero.Slots.Sequences
{
    public class TimedAbstractTask : AbstractTask
    {
        private float executionStartTimestamp;
        public int LastExecutionMiliseconds { get; private set; }

        public override void Execute()
        {
            executionStartTimestamp = Time.realtimeSinceStartup;
        }

        protected override void Complete()
        {
            LastExecutionMiliseconds = Mathf.FloorToInt((Time.realtimeSinceStartup - executionStartTimestamp) * 1000f);
            base.Complete();
        }
    }
}
