/*
 * Completes after a fixed number of seconds, driving a new TimerTween from the ticker's
 * SecondsTicked on each Execute; it cannot be aborted.
 */
using System;
using Between.Unity;
using Frame.Utils;

namespace Frame.Orchestration.Tasks
{
    [Serializable.Task("WaitForSeconds", "Frame.Utils")]
    [Orchestration.Serializable.Parameter("Duration in seconds", typeof(float), Index = 0)]
    public class WaitForSecondsTask : AbstractTask
    {
        private ITicker _ticker;
        private readonly float _seconds;

	    public float Seconds { get { return _seconds; } }

	    public WaitForSecondsTask(float seconds, ITicker ticker)
	    {
	        _seconds = seconds;
            _ticker = ticker;
	    }
	    
        public override void Execute()
        {
            // Declared first so the lambda can remove itself; both handlers are removed before
            // Complete so that later ticks stop updating the timer.
            Action<float> autoUnsubscribe = null;
            var timer = new TimerTween(Seconds);

            autoUnsubscribe = f =>
            {
                _ticker.SecondsTicked -= timer.Update;
                timer.Completed -= autoUnsubscribe;
                Complete();
            };

            timer.Completed += autoUnsubscribe;
            _ticker.SecondsTicked += timer.Update;
        }
    }
}
