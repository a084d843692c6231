using System;

namespace Buffalo
{
	/// <summary>
	/// The stampede is requested through an event. Whoever handles it must call NotifyComplete so
	/// the flow can continue.
	/// </summary>
	public interface IBuffaloStampedePM
	{
		/// <summary>
		/// The int carries the number of buffalos requested.
		/// </summary>
		event Action<int> StampedeRequested;
		void NotifyComplete();
	}
}
