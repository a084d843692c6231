/*
 * Sequence task that completes after a set number of seconds. Execute starts a timer fed by the
 * ticker's SecondsTicked, and when the timer ends a one-shot handler removes both subscriptions
 * and calls Complete.
 */
using Between;
using Between.Unity;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Animation
{
	[SPKTask("WaitForSeconds")]
	[SPKParameter("Seconds", typeof(float))]
	public class WaitForSecondsTask : AbstractTask
	{
		private ITicker _ticker;
		private readonly float _seconds;

		public WaitForSecondsTask(float seconds, ITicker ticker)
		{
			_seconds = seconds;
			_ticker = ticker;
		}

		public override void Execute()
		{
			// Declared as null first so the lambda can refer to itself when unsubscribing.
			System.Action<float> autoUnsubscribe = null;
			var timer = new TimerTween(Seconds);
			autoUnsubscribe = (f) =>
			{
				_ticker.SecondsTicked -= timer.Update;
				timer.Completed -= autoUnsubscribe;
				Complete();
			};
			timer.Completed += autoUnsubscribe;
			_ticker.SecondsTicked += timer.Update;
		}

		public float Seconds
		{
			get { return _seconds; }
		}
	}
}
