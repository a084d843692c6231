/*
 * Records how long a task ran, from Execute to Complete, in whole milliseconds of real time, and
 * passes that value to the base Complete.
 */
using UnityEngine;

namespace Frame.Orchestration
{
    public class TimedAbstractTask : AbstractTask
    {
        private float executionStartTimestamp;
        public int LastExecutionMiliseconds { get; private set; }

        public override void Execute()
        {
            base.Execute();
            executionStartTimestamp = Time.realtimeSinceStartup;
        }

        protected override void Complete()
        {
            // Example: 1.2345 s elapsed gives floor(1234.5) = 1234.
            LastExecutionMiliseconds =
                Mathf.FloorToInt((Time.realtimeSinceStartup - executionStartTimestamp) * 1000);
            
            base.Complete(LastExecutionMiliseconds);
        }
    }
}
