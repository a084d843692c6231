/*
 * Holders for money machine analytics. The empty classes are markers. The others are immutable:
 * their readonly fields are set only by their constructors. The three purchase wrappers each hold
 * one generic purchase signal by reference, and the begin wrapper also records the tapped area.
 * This lets money machine purchases reuse the shared purchase data instead of repeating its
 * fields.
 */
namespace Raltero.Modules.Analytics
{
    public class MMTriggerSignal { }      // MM_TRIGGER
    public class MMEnterSignal { }        // MM_ENTER
    public class MMConfigSignal { }       // MM_CONFIG
    public class MMDropRequestedSignal { }// MM_DROP_REQUESTED
    public class MMCollectedSignal
    {
        public readonly long CoinsRewarded;
        public MMCollectedSignal(long coinsRewarded) { CoinsRewarded = coinsRewarded; }
    } // MM_COLLECT
    public class MMCloseSignal { }        // MM_CLOSE

    public class MMPurchaseBeginSignal
    {
        public readonly PurchaseBeginSignal PurchaseBeginSignal;
        public readonly string TapArea;
        
        /// <summary>
        /// Both arguments are stored exactly as given; a null purchase signal is not rejected.
        /// </summary>
        public MMPurchaseBeginSignal(PurchaseBeginSignal purchaseBeginSignal, string tapArea)
        {
            PurchaseBeginSignal = purchaseBeginSignal;
            TapArea = tapArea;
        }
    }

    public class MMPurchaseSuccessSignal
    {
        public readonly PurchaseSuccessSignal PurchaseSuccessSignal;
        public MMPurchaseSuccessSignal(PurchaseSuccessSignal purchaseSuccessSignal)
        {
            PurchaseSuccessSignal = purchaseSuccessSignal;
        }
    }

    public class MMPurchaseFailSignal
    {
        public readonly PurchaseFailSignal PurchaseFailSignal;
        public MMPurchaseFailSignal(PurchaseFailSignal purchaseFailSignal)
        {
            PurchaseFailSignal = purchaseFailSignal;
        }
    }

    public class MMPurchaseCancelledSignal { }
}
