/*
 * Grants medallions when a bundle purchase completes. The constructor subscribes to the purchase
 * service's status event. Each Completed status whose product is a BundleProduct with a positive
 * medallion count adds that many medallions to the balance, tagged with the adjustment source, but
 * only while the millionaire machine service reports the machine unlocked.
 */
using Frame.Purchases;
using Frame.Balance;
using Raltero.Modules.MillionaireMachine;

namespace Raltero.Modules.Purchases
{
    public class BundleMedallionAssigner
    {
        private readonly IPurchaseService _purchaseService;
        private readonly IBalanceService _balanceService;
        private readonly IMillionaireMachineService _mmService;
        private readonly string _adjustmentSource;

        public BundleMedallionAssigner(
            string adjustmentSource,
            IPurchaseService purchaseService,
            IBalanceService balanceService,
            IMillionaireMachineService mmService)
        {
            _purchaseService = purchaseService;
            _balanceService = balanceService;
            _mmService = mmService;
            _adjustmentSource = adjustmentSource;

            _purchaseService.PurchaseStatusChanged += OnPurchaseStatusChanged;
        }

        private void OnPurchaseStatusChanged(PurchaseStatusInfo statusInfo)
        {
            PurchaseStatus purchaseStatus = statusInfo.PurchaseStatus;

            if (purchaseStatus == PurchaseStatus.Completed)
            {
                if (statusInfo.Product is BundleProduct bundle)
                {
                    // A zero or negative count is skipped, and so is the whole grant if the
                    // machine is still locked when the purchase completes; nothing here retries it
                    // later.
                    if (bundle.Medallions > 0 && _mmService.MachineIsUnlocked)
                    {
                        _balanceService.UpdateBalanceAsync("medallion", bundle.Medallions, null, null, true, _adjustmentSource);
                    }
                }
            }
        }
    }
}
