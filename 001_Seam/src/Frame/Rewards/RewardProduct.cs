/*
 * A store product for rewards. Its constructor makes attributes, promo data and original data
 * optional and forwards everything in the base constructor's order.
 */
using System.Collections.Generic;
using Frame.Purchases;

namespace Frame.Rewards
{
    public class RewardProduct : BaseStoreProduct
    {
        public RewardProduct(
            string sku,
            string name,
            List<ProductPrice> prices,
            List<NativeStoreProductId> storeIds,
            Dictionary<string, object> attributes = null,
            PromoData promoData = null,
            BaseOriginalData originalData = null
            ) : base(sku, name, prices, storeIds, promoData, originalData, attributes)
        {
        }
    }
}
