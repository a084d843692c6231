/*
 * Describes a catalog product that grants virtual currency. BalanceAmount and BalanceType are read
 * from the base attribute dictionary on each access, using the keys in Attributes. OriginalData
 * keeps the typed VirtualCurrencyOriginalData that is also passed to the base.
 * UnityIAPPurchaseService reloads the balance of BalanceType after some verified store purchases
 * of this product type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Frame.Purchases
{
    public class VirtualCurrencyProduct : BaseStoreProduct
    {
        public static class Attributes
        {
            /// <summary>
            /// Attribute keys that the catalog attributes must use for the getters below to find
            /// their values.
            /// </summary>
            public static readonly string BalanceAmount = "balanceAmount";
            public static readonly string BalanceType = "balanceType";
        }

        public VirtualCurrencyOriginalData OriginalData{ get; protected set; }
        /// <summary>
        /// Not cached: every read looks the attribute up again.
        /// </summary>
        public long BalanceAmount => GetLongAttribute(Attributes.BalanceAmount);
        public string BalanceType => GetStringAttribute(Attributes.BalanceType);

        /// <summary>
        /// The arguments go straight to the base constructor, with attributes moved to the last
        /// position.
        /// </summary>
        public VirtualCurrencyProduct(string sku, string name, List<ProductPrice> prices, List<NativeStoreProductId> storeIds,
            Dictionary<string, object> attributes = null, PromoData promoData = null,
            VirtualCurrencyOriginalData originalData = null) :
            base(sku, name, prices, storeIds, promoData, originalData, attributes)
        {
            OriginalData = originalData;
        }

        /// <summary>
        /// Copy constructor. It passes the source's fields to the base and copies this class's
        /// OriginalData property.
        /// </summary>
        protected VirtualCurrencyProduct(VirtualCurrencyProduct product) : base(product.Sku, product.Name, product._prices,
            product.StoreIds, product.PromoData, product.OriginalData, product._attributes)
        {
            OriginalData = product.OriginalData;
        }
    }
}
