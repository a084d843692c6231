/*
 * The immutable result of a purchase attempt. Only the status is required: strings default to
 * empty, the local price to 0 and the product to null.
 */
namespace Frame.Purchases
{
    public class PurchaseStatusInfo
    {
        public readonly PurchaseStatus PurchaseStatus;
        public readonly string Message;
        public readonly string OrderId;
        public readonly string Receipt;
        public readonly string LocalPaymentCurrency;
        public readonly double LocalPaymentPrice;
        public readonly string NativeStoreTransactionID;
        public readonly IStoreProduct Product;

        /// <summary>
        /// Parameter order differs from field order: the native store transaction id comes fourth
        /// and the receipt fifth, so positional callers must follow the parameter list.
        /// </summary>
        public PurchaseStatusInfo(PurchaseStatus purchaseStatus, string message = "", string orderId = "",
            string nativeStoreTransactionID = "", string receipt = "", string localCurrency = "", double localPrice = 0,
            IStoreProduct product = null)
        {
            PurchaseStatus = purchaseStatus;
            Message = message;
            OrderId = orderId;
            Receipt = receipt;
            NativeStoreTransactionID = nativeStoreTransactionID;
            LocalPaymentCurrency = localCurrency;
            LocalPaymentPrice = localPrice;
            Product = product;
        }
    }
}
