/*
 * Purchase setup task registered as SetupPurchaseServiceWithCallback that changes how pending
 * purchase updates are reported: each status becomes a matching signal on the bus. A completed
 * purchase also starts a reload of the token balance, and statuses outside the four handled ones
 * produce nothing.
 */
using Frame.Analytics;
using Frame.Balance;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;
using Frame.Purchases;
using Zenject;

namespace Raltero.Modules.Purchases
{
    [Task("SetupPurchaseServiceWithCallback", "Frame.Purchases")]
    public class GrandSetupPurchaseServiceTask : SetupPurchaseServiceTask
    {
        [Inject]
        private IBalanceService _balanceService;

        protected override void DefaultPendingPurchaseCallback(PurchaseStatusInfo purchaseStatusInfo)
        {
            switch (purchaseStatusInfo.PurchaseStatus)
            {
                case PurchaseStatus.Pending:
                    // Pending and completed signals carry the product; the completed signal also
                    // carries the native store transaction id, and an error carries the status
                    // message.
                    _bus.Fire(new PendingPurchaseBeginSignal
                    {
                        Product = purchaseStatusInfo.Product
                    });
                    break;
                case PurchaseStatus.Completed:
                    _bus.Fire(new PendingPurchaseCompletedSignal
                    {
                        Product = purchaseStatusInfo.Product,
                        TransactionId = purchaseStatusInfo.NativeStoreTransactionID
                    });

                    // Trigger balance update manually after the purchase completes
                    _balanceService.LoadBalanceAsync("token");
                    break;
                case PurchaseStatus.Cancelled:
                    // Cancellation carries no data.
                    _bus.Fire(new PendingPurchaseCancelledSignal());
                    break;
                case PurchaseStatus.Error:
                    _bus.Fire(new PendingPurchaseFailedSignal
                    {
                        ErrorDescription = purchaseStatusInfo.Message
                    });
                    break;
            }
        }
    }
}
