/*
 * Sequence task that completes after a set number of seconds, driven by the ticker, or completes
 * at once when aborted.
 */
using System;
using Between;
using Between.Unity;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Animation
{
	[SPKTask("WaitForSecondsAbortable")]
	[SPKParameter("Seconds", typeof(float))]
	public class WaitForSecondsAbortableTask : AbstractTask, IAbortable
	{
		private ITicker _ticker;
		private readonly float _seconds;
		private Action<float> autoUnsubscribe;

		public WaitForSecondsAbortableTask(float seconds, ITicker ticker)
		{
			_seconds = seconds;
			_ticker = ticker;
		}

		public override void Execute()
		{
			var timer = new TimerTween(Seconds);
			// The handler unhooks the timer from the ticker and itself from the timer, then
			// completes. Clearing the field makes Abort do nothing after completion or before
			// Execute.
			autoUnsubscribe = (f) =>
			{
				_ticker.SecondsTicked -= timer.Update;
				timer.Completed -= autoUnsubscribe;
				autoUnsubscribe = null;
				Complete();
			};
			timer.Completed += autoUnsubscribe;
			_ticker.SecondsTicked += timer.Update;
		}

		public float Seconds
		{
			get { return _seconds; }
		}

		public void Abort()
		{
			if (autoUnsubscribe != null)
			{
				autoUnsubscribe(0);
			}
		}
	}
}
