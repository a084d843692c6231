/*
 * Payloads for the pending purchase stages, purchase setup failure and task timing.
 * TaskStartedSignal and TaskCompletedSignal share Name and GUID, so a completion can be paired
 * with its start.
 */
namespace Frame.Analytics {
	public class PendingPurchaseBeginSignal {
		public Purchases.IStoreProduct Product;
	}

	public class PendingPurchaseCompletedSignal {
		public Purchases.IStoreProduct Product;
		public string TransactionId;
	}

	public class PendingPurchaseFailedSignal {
		public string ErrorCode;
		public string ErrorDescription;
	}

	public class PendingPurchaseCancelledSignal {
	}

	public class TaskStartedSignal {
		public string Name;
		public string GUID;
	}
	public class TaskCompletedSignal {
		public string Name;
		public long Duration;
		public string GUID;
	}
	public class PurchaseSetupFailedSignal {
		public string Error;
	}
}
