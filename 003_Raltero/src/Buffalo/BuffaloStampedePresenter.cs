/*
 * Relays a stampede between game code and its view. ShowBuffalos raises StampedeRequested with the
 * count, and NotifyComplete raises Completed. Both events have empty default handlers, so no
 * subscriber is needed.
 */
using System;

namespace Buffalo
{
	public class BuffaloStampedePresenter: IBuffaloStampedeExecutor, IBuffaloStampedePM
	{
		public event Action Completed = () => {  };
		public event Action<int> StampedeRequested = i => { };
		public int StampedeThreshold { get; set; }

		public void NotifyComplete()
		{
			Completed();
		}

		public void ShowBuffalos(int count)
		{
			StampedeRequested(count);
		}
	}
}
