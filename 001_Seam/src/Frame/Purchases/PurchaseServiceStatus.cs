/*
 * Values for IPurchaseService.Status and its StatusChanged event.
 */
namespace Frame.Purchases
{
   public enum PurchaseServiceStatus
   {
      Uninitialized,
      Ready,
      Purchasing,
      NotAvailable
   }
}
