/*
 * Store product for balance bundles whose typed properties read values from the product's
 * attribute dictionary, using the keys in Attributes. It replaces OriginalData with a property
 * typed as virtual-currency data, set in the constructor.
 */
using System.Collections.Generic;
using Frame.Logger;
using Frame.Purchases;

namespace Raltero.Modules.Purchases
{
    public class BundleProduct : BaseStoreProduct
    {
        /// <summary>
        /// Hides the base OriginalData; code holding the object as BaseStoreProduct still reads the
        /// base property.
        /// </summary>
        public new VirtualCurrencyOriginalData OriginalData { get; protected set; }
        
        /// <summary>
        /// Attribute key names read by the properties below; they must match the keys in the
        /// product data.
        /// </summary>
        public static class Attributes
        {
            public static readonly string BalanceType = "balanceType";
            public static readonly string IsBestValue = "isBestValue";
            public static readonly string IsMostPopular = "isMostPopular";
            public static readonly string BalanceAmount = "balanceAmount";
            public static readonly string MedallionsAmount = "medallionsAmount";
            public static readonly string PercentageIncrease = "percentageIncrease";
        }
        
        public string BalanceType => GetStringAttribute(Attributes.BalanceType);

        public bool IsBestValue => GetBoolAttribute(Attributes.IsBestValue);

        public bool IsMostPopular => GetBoolAttribute(Attributes.IsMostPopular);

        /// <summary>
        /// Balance and medallion amounts are read as long values, the percentage as an int.
        /// </summary>
        public long BalanceAmount => GetLongAttribute(Attributes.BalanceAmount);
        
        public long Medallions => GetLongAttribute(Attributes.MedallionsAmount);
        
        public int PercentageIncrease => GetIntAttribute(Attributes.PercentageIncrease);
        
        public BundleProduct(
            string sku,
            string name,
            List<ProductPrice> prices,
            List<NativeStoreProductId> storeIds,
            Dictionary<string, object> attributes = null,
            PromoData promoData = null,
            VirtualCurrencyOriginalData originalData = null) : base(
                sku,
                name,
                prices,
                storeIds,
                promoData,
                originalData,
                attributes)
        {
            OriginalData = originalData;
        }
    }
}
