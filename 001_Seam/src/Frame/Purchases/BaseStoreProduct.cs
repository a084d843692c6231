/*
 * Abstract base for store products: it holds identity, prices, per-store ids, promotion data and
 * an attribute bag, all passed in by subclasses through the constructor. The typed getters let
 * subclasses read attributes by key.
 */
using System;
using System.Collections.Generic;

namespace Frame.Purchases
{
    public abstract class BaseStoreProduct : IStoreProduct
    {
        public string Sku { get; protected set; }
        public string Name { get; protected set; }
        /// <summary>
        /// The first list entry is treated as the main price. The result is null when the list is
        /// null or empty.
        /// </summary>
        public ProductPrice Price => _prices != null && _prices.Count > 0 ? _prices[0] : null;
        public List<NativeStoreProductId> StoreIds { get; protected set; }
        public PromoData PromoData { get; protected set; }
        public BaseOriginalData OriginalData { get; protected set; }

        /// <summary>
        /// Requires PromotionsApplied to be non-null whenever PromoData is set.
        /// </summary>
        public bool HasPromo =>
            PromoData != null && PromoData.PromotionsApplied.Count > 0;

        protected readonly Dictionary<string, object> _attributes;
        protected readonly List<ProductPrice> _prices;

        protected BaseStoreProduct(
            string sku,
            string name,
            List<ProductPrice> prices,
            List<NativeStoreProductId> storeIds,
            PromoData promoData,
            BaseOriginalData originalData,
            Dictionary<string, object> attributes
            )
        {
            Sku = sku;
            Name = name;

            // Stores the caller's list reference, so later changes to that list show through
            // Price.
            _prices = prices;
            StoreIds = storeIds;
            PromoData = promoData;
            OriginalData = originalData;
            _attributes = attributes;
        }

        protected bool GetBoolAttribute(string name)
        {
            // On a missing key TryGetValue leaves valueAttr null, and Convert.ToBoolean(null)
            // returns false.
            _attributes.TryGetValue(name, out var valueAttr);
            return Convert.ToBoolean(valueAttr);
        }

        protected int GetIntAttribute(string name)
        {
            // A missing key gives null, which Convert.ToInt32 turns into 0.
            _attributes.TryGetValue(name, out var valueAttr);
            return Convert.ToInt32(valueAttr);
        }

        protected long GetLongAttribute(string name)
        {
            // A missing key gives null, which Convert.ToInt64 turns into 0.
            _attributes.TryGetValue(name, out var valueAttr);
            return Convert.ToInt64(valueAttr);
        }

        protected string GetStringAttribute(string name)
        {
            // A missing key yields an empty string, because Convert.ToString(null) returns
            // string.Empty.
            _attributes.TryGetValue(name, out var valueAttr);
            return Convert.ToString(valueAttr);
        }

        protected float GetFloatAttribute(string name)
        {
            _attributes.TryGetValue(name, out var valueAttr);
            // Goes through the value's text and Single.Parse, which uses the current culture's
            // number format.
            return Single.Parse(valueAttr.ToString());
        }

        protected double GetDecimalAttribute(string name)
        {
            _attributes.TryGetValue(name, out var valueAttr);
            return Convert.ToDouble(valueAttr);
        }
    }
}
