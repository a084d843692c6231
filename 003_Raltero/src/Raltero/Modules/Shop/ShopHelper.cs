/*
 * Loads store products for the category ids named in the feature config, merges them with today's
 * promotions, and offers lookups over the resulting list. Promotions are requested first. Once
 * they arrive, categories are fetched one after another, each fetch starting in the previous one's
 * success callback. The per-category lists are buffered until each category has answered, then
 * flattened. Only products with a GooglePlay store id are kept, and matching promotions give them
 * a multiplier label before the callback receives them. The service calls are handed errorCallback
 * for their failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Frame.FeatureConfig;
using Frame.Logger;
using Frame.Purchases;
using Raltero.Modules.Purchases;
using Seam.SDK.Utils.Json;
using UniRx;

namespace Raltero.Modules.Shop
{
    public class ShopHelper
    {
        /// <summary>
        /// Feature-config key whose string value is parsed as CategoryIdsFeatureConfig JSON.
        /// </summary>
        private const string StoreCategoryIdsKey = "store.categoryKey";

        private readonly IFeatureConfigModel _featureConfigModel;
        private readonly IPromotionService _promotionService;
        private readonly IStoreService _storeService;
        private bool _productPurchased;

        public ShopHelper(IFeatureConfigModel featureConfigModel,
                          IPromotionService promotionService,
                          IStoreService storeService)
        {
            _featureConfigModel = featureConfigModel;
            _promotionService = promotionService;
            _storeService = storeService;
        }

        /// <summary>
        /// Catches only what throws synchronously here. If the parsed config or its ids list is
        /// null, the dereference throws, the exception is logged, and errorCallback is called.
        /// </summary>
        public void GetProducts(Action<List<IStoreProduct>> callback, Action errorCallback = null)
        {
            try
            {
                var categoryIdsString = _featureConfigModel.GetConfigValueString(StoreCategoryIdsKey);
                var categoryInfo = JsonHelpers.AutoDeserialize<CategoryIdsFeatureConfig>(categoryIdsString);

                GetProductsAndPromotions(categoryInfo.ids, callback, errorCallback);
            }
            catch (Exception e)
            {
                RalteroLog.LogHandledException(new ProductsFetchFailedException(e));

                if (errorCallback != null)
                    errorCallback();
            }
        }

        private void GetProductsAndPromotions(List<string> storeCategoryIds, Action<List<IStoreProduct>> callback, Action errorCallback)
        {
            var promotionsSubject = new Subject<List<Promotion>>();
            var productsSubject = new Subject<List<IStoreProduct>>();

            // CombineLatest emits once both sides have a value. The products side emits only after
            // Buffer has collected one list per category id: 3 ids need 3 OnNext calls before the
            // flattened list appears.
            var combined = promotionsSubject
                .CombineLatest(productsSubject
                    .Buffer(storeCategoryIds.Count)
                    .Select(x => x
                        .SelectMany(y => y)
                        .ToList()),
                     (f, s) => new UniRx.Tuple<List<Promotion>, List<IStoreProduct>>(f, s));

            combined
                .Subscribe(result =>
                           {
                               callback(
                                   SetPromoValuePerProduct(
                                       FilterProductsByPlatform(result.Item2)));
                           });


            // Category fetching starts only inside the promotions callback, so promotions are
            // pushed before any products.
            _promotionService.GetTodayPromotionsAsync(promotions =>
            {
                promotionsSubject.OnNext(promotions);
                // Index 0 starts the sequential chain over the category ids.
                GetStoreProductsByCategory(storeCategoryIds, errorCallback, productsSubject, 0);
            }, errorCallback);
        }

        private void GetStoreProductsByCategory(List<string> storeCategoryIds,
                                                Action errorCallback,
                                                Subject<List<IStoreProduct>> productsSubject,
                                                int i)
        {
            // Ends the chain after the last id. Each step is started only from the previous
            // success callback, so fetches run one at a time in id order.
            if (i >= storeCategoryIds.Count)
                return;

            _storeService.GetStoreProductsByCategoryAsync(storeCategoryIds[i], products =>
            {
                productsSubject.OnNext(products);

                // If a category fetch fails, this line never runs. Later categories are not
                // requested, the buffer never fills, and callback is not invoked.
                GetStoreProductsByCategory(storeCategoryIds, errorCallback, productsSubject, i + 1);
            }, errorCallback);
        }

        /// <summary>
        /// For each promo product, walks its applied promotion ids and takes the first enabled
        /// MULTIPLY promotion with a matching id from _promotionService.Promotions, storing its
        /// label and type in PromoData. Products are changed in place, and the same list is
        /// returned.
        /// </summary>
        private List<IStoreProduct> SetPromoValuePerProduct(List<IStoreProduct> products)
        {
            foreach (var product in products)
            {
                if (!product.HasPromo)
                    continue;

                foreach (var promotionApplied in product.PromoData.PromotionsApplied)
                {
                    foreach (var promotion in _promotionService.Promotions)
                    {
                        if (!promotion.Enabled || !string.Equals(promotion.Id,
                            promotionApplied) || promotion.Action.Type != ActionType.MULTIPLY)
                            continue;

                        // Action.Value acts as a percentage bonus: a Value of 100 gives 100 / 100
                        // + 1 = "2X".
                        var multiplyValue = $"{promotion.Action.Value / 100 + 1}X";
                        product.PromoData.Value = multiplyValue;
                        product.PromoData.Type = promotion.Action.Type;
                        break;
                    }
                    
                    // Stops at the first applied id that produced a label. A Value already set
                    // before this pass also ends the loop after the first id.
                    if (!string.IsNullOrEmpty(product.PromoData.Value))
                        break;
                }
            }

            return products;
        }

        /// <summary>
        /// Keeps a product once if any of its store ids is GooglePlay, preserving the input order;
        /// products without one are dropped.
        /// </summary>
        private List<IStoreProduct> FilterProductsByPlatform(List<IStoreProduct> products)
        {
            var filteredProducts = new List<IStoreProduct>();
            foreach (var product in products)
            {
                foreach (var storeId in product.StoreIds)
                {
                    if (storeId.NativeStore == "GooglePlay")
                    {
                        filteredProducts.Add(product);
                        break;
                    }
                }
            }

            return filteredProducts;
        }

        /// <summary>
        /// "Cheapest" means smallest BalanceAmount; price is not read. For a target of 1000 and
        /// matching amounts 500, 2000, 1200 in that order: 500 is taken first, 2000 replaces it,
        /// then 1200 replaces that. If none reach the target, the first match is returned. If none
        /// have the currency, the result is null.
        /// </summary>
        public VirtualCurrencyProduct GetCheapestVirtualCurrencyProductOverAmount(List<IStoreProduct> products,
                                                                                  long currencyAmountToBeat,
                                                                                  string currency)
        {
            VirtualCurrencyProduct cheapest = null;

            foreach (var p in products)
            {
                var virtualProduct = p as VirtualCurrencyProduct;
                if (virtualProduct == null || virtualProduct.BalanceType != currency)
                    continue;
                // The first matching product is always taken, even if it is below
                // currencyAmountToBeat. After that, a product that reaches the amount replaces it
                // if the current one does not reach the amount, or if it is smaller.
                if (cheapest == null ||
                    virtualProduct.BalanceAmount >= currencyAmountToBeat &&
                    (cheapest.BalanceAmount < currencyAmountToBeat ||
                     virtualProduct.BalanceAmount < cheapest.BalanceAmount))
                {
                    cheapest = virtualProduct;
                }
            }

            return cheapest;
        }

        /// <summary>
        /// Largest BalanceAmount among products of the given currency. On a tie the earlier product
        /// is kept; the result is null if none match.
        /// </summary>
        public VirtualCurrencyProduct GetBiggestVirtualCurrencyProduct(List<IStoreProduct> products, string currency)
        {
            VirtualCurrencyProduct biggest = null;

            foreach (var p in products)
            {
                var virtualProduct = p as VirtualCurrencyProduct;
                if (virtualProduct == null || virtualProduct.BalanceType != currency)
                    continue;

                if (biggest == null ||
                    virtualProduct.BalanceAmount > biggest.BalanceAmount)
                {
                    biggest = virtualProduct;
                }
            }

            return biggest;
        }
    }
}
