/*
 * Holders for shop analytics. The purchase classes each wrap a generic begin, fail or success
 * signal. They, along with the element-selection and cancel classes, add a long TimeLeft.
 */
using Frame.Purchases;

namespace Raltero.Modules.Analytics
{
    public class ShopTriggeredSignal
    {
        public string Trigger;
    }

    public class ShopDisplayedSignal { }
    
    public class ShopClosedSignal { }
    
    /// <summary>
    /// Pairs the chosen IStoreProduct with its RowNumber, TapArea and TimeLeft.
    /// </summary>
    public class ShopElementSelectedSignal
    {
        public int RowNumber;
        public IStoreProduct Product;
        public long TimeLeft;
        public string TapArea;
    }
    
    public class ShopPurchaseBeginSignal
    {
        public PurchaseBeginSignal PurchaseSignal;
        public long TimeLeft;
    }
    
    public class ShopPurchaseFailSignal
    {
        public PurchaseFailSignal PurchaseSignal;
        public long TimeLeft;
    }
    
    public class ShopPurchaseCompletedSignal
    {
        public PurchaseSuccessSignal PurchaseSignal;
        public long TimeLeft;
    }
    
    public class ShopPurchaseCancelledSignal
    {
        public long TimeLeft;
    }
}
