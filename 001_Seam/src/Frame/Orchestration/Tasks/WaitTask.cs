using System;
using Between.Unity;
using Frame.Utils;

namespace Frame.Orchestration.Tasks
{
	/// <summary>
	/// A timed and abortable wait. An abort completes it early.
	/// </summary>
	public class WaitTask : TimedAbstractTask, IAbortable
	{
        private ITicker _ticker;
        private readonly float _seconds;

	    public float Seconds { get { return _seconds; } }

	    public WaitTask(float seconds, ITicker ticker)
	    {
	        _seconds = seconds;
            _ticker = ticker;
	    }
	    
        public override void Execute()
        {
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
        }

        /// <summary>
        /// Abort leaves the ticker and timer subscriptions in place, so Complete can be called
        /// again when the timer fires.
        /// </summary>
        public void Abort()
        {            
            Complete();
        }
    }
}
