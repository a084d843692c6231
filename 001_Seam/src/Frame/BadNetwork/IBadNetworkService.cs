/*
 * Shows bad-network info and then calls onComplete, with the reason defaulting to an empty string.
 */
using System;

namespace Frame.BadNetwork {
	public interface IBadNetworkService {
		bool WaitAndRetry { get; set; }
		void ShowBadNetworkInfo(Action onComplete, string reason = "");
	}
}
