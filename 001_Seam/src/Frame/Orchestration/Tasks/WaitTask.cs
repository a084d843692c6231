using System;
using Between.Unity;
using Frame.Utils;

namespace Frame.Orchestration.Tasks
{
	/// <summary>
	/// Timed, abortable wait in which the ticker drives a TimerTween, as in WaitForSecondsTask, but
	/// Execute also stores an unsubscribe action so that Abort can stop the timer before it
	/// finishes.
	/// </summary>
	public class WaitTask : TimedAbstractTask, IAbortable
	{
        private ITicker _ticker;
        private readonly float _seconds;
        /// <summary>
        /// Set by each Execute and cleared by Abort; it is null before the first Execute, and in
        /// that case Abort only completes the task.
        /// </summary>
        private Action _unsubscribe;

	    public float Seconds { get { return _seconds; } }

	    public WaitTask(float seconds, ITicker ticker)
	    {
	        _seconds = seconds;
            _ticker = ticker;
	    }
	    
        public override void Execute()
        {
            // Starts timing, so LastExecutionMiliseconds covers the wait.
            base.Execute();
            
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
            // Not cleared when the timer completes normally, so it still holds the handlers of the
            // last run.
            _unsubscribe = () =>
            {
                _ticker.SecondsTicked -= timer.Update;
                timer.Completed -= autoUnsubscribe;
            };
        }

        /// <summary>
        /// Abort removes the ticker and timer subscriptions and completes the task early.
        /// </summary>
        public void Abort()
        {            
            if (_unsubscribe != null)
            {
                _unsubscribe();
                _unsubscribe = null;
            }
            Complete();
        }
    }
}
