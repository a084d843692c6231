/*
 * Holders for generic purchase outcomes, plus command variants. Each command class inherits
 * Source, ButtonName and CampaignId from PurchaseCommandBaseSignal and wraps the matching generic
 * begin, fail, success or cancel signal. The wrapped field is named PurchaseSignal in three of
 * them but PurchaseCancelledSignal in the cancelled one.
 */
using Frame.Purchases;
using Raltero.Services.DeepLinks;

namespace Raltero.Modules.Analytics
{
    public class PurchaseBeginSignal
    {
        public IStoreProduct Product;
    }
    
    public class PurchaseFailSignal
    {
        public string ErrorCode;
        public string ErrorDescription;
    }

    public class PurchaseSuccessSignal
    {
        /// <summary>
        /// Counts are long, as in the level-up and Winners Rush reward signals.
        /// </summary>
        public long TokensGained;
        public long MedallionsGained;
        public string TransactionId;
    }

    public class PurchaseCancelledSignal {}
    
    public class PurchaseCommandBaseSignal
    {
        public DeepLinkSource Source;
        public string ButtonName;
        public int CampaignId;
    }
    
    public class PurchaseCommandBeginSignal : PurchaseCommandBaseSignal
    {
        public PurchaseBeginSignal PurchaseSignal;
    }
    
    public class PurchaseCommandFailSignal : PurchaseCommandBaseSignal
    {
        public PurchaseFailSignal PurchaseSignal;
    }
    
    public class PurchaseCommandCompleteSignal : PurchaseCommandBaseSignal
    {
        public PurchaseSuccessSignal PurchaseSignal;
    }
    
    public class PurchaseCommandCancelledSignal : PurchaseCommandBaseSignal
    {
        public PurchaseCancelledSignal PurchaseCancelledSignal;
    }
}
