/*
 * Store product that the store service builds for items outside its other attribute sets. Its Id
 * is the sku, Price reads the base price amount, LoyaltyAmount is always 0, and IsBoostPurchase is
 * a plain settable flag.
 */
using System.Collections.Generic;
using Frame.Logger;
using Frame.Purchases;

namespace Raltero.Modules.Purchases
{
    public class BoostProduct : BaseStoreProduct
    {
        public string Id => Sku;
        public double Price => base.Price.amount;
        public long LoyaltyAmount => 0;
        public bool IsBoostPurchase
        {
            get;
            set;
        }

        /// <summary>
        /// Arguments are forwarded to the base in its own order, with attributes last.
        /// </summary>
        public BoostProduct(string sku,
            string name,
            List<ProductPrice> prices,
            List<NativeStoreProductId> storeIds,
            Dictionary<string, object> attributes = null,
            PromoData promoData = null,
            BaseOriginalData originalData = null)
            : base(sku,
                name,
                prices,
                storeIds,
                promoData,
                originalData,
                attributes)
        { }
    }
}
