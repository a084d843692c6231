/*
 * Purchase states, from started and pending to completed, cancelled or error.
 */
namespace Frame.Purchases
{
   public enum PurchaseStatus
   {
      Started,
      Pending,
      Completed,
      Cancelled,
      Error
   }

}
