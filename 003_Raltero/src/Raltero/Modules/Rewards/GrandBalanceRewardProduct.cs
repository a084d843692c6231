/*
 * Describes a reward that grants an amount of one balance type. Both values are read from the
 * attribute dictionary by key on each access: BalanceAmount as a long, BalanceType as a string.
 * The constructor adds nothing and only forwards its arguments to RewardProduct.
 */
using Frame.Purchases;
using Frame.Rewards;
using System.Collections.Generic;

namespace Raltero.Modules.Rewards
{
    public class GrandBalanceRewardProduct : RewardProduct
    {
        public long BalanceAmount { get { return GetLongAttribute(Attributes.BalanceAmount); } }
        public string BalanceType { get { return GetStringAttribute(Attributes.BalanceType); } }

        public static class Attributes
        {
            public static readonly string BalanceAmount = "balanceAmount";
            public static readonly string BalanceType = "balanceType";
        }

        public GrandBalanceRewardProduct(string sku,
            string name,
            List<ProductPrice> prices,
            List<NativeStoreProductId> storeIds,
            Dictionary<string, object> attributes = null,
            PromoData promoData = null,
            BaseOriginalData originalData = null) : base(sku, name, prices, storeIds, attributes, promoData, originalData)
        {

        }
    }
}
