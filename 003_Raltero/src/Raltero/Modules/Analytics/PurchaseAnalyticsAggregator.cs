/*
 * Builds purchase datapoint dictionaries and remembers the product and start time of the last
 * purchase that began. PurchaseBegin must run first. Fail, success and cancel measure load_ms from
 * its timestamp, and all but the success overload that takes a product describe the product it
 * stored. GetPurchaseDataPoints derives a promotion multiplier and adds the price, bundle contents
 * and SKU. Callers that share an instance also share this state.
 */
using System;
using System.Collections.Generic;
using Frame.Analytics;
using Frame.Purchases;
using Raltero.Modules.Purchases;
using UnityEngine;
using Raltero.Modules.MillionaireMachine;
using Zenject;

namespace Raltero.Modules.Analytics
{
    public class PurchaseAnalyticsAggregator
    {
        public readonly string PurchaseEventCode = "PURCHASE";
        
        private IStoreProduct _lastProduct;

        private float _loadingTimeSeconds;
        private IPromotionService _promotionService;
        private IMillionaireMachineService _mmService;
        
        /// <summary>
        /// Zenject injects the dependencies through this method after construction, so the
        /// promotion and machine services are null until Init runs.
        /// </summary>
        [Zenject.Inject]
        private void Init(IPromotionService promotionService, IMillionaireMachineService mmService)
        {
            _promotionService = promotionService;
            _mmService = mmService;
        }

        public Dictionary<string, object> PurchaseBegin(PurchaseBeginSignal signal)
        {
            _lastProduct = signal.Product;
            // Start time for the load_ms of the fail, success and cancel datapoints that follow.
            _loadingTimeSeconds = Time.realtimeSinceStartup;

            return GetPurchaseDataPoints(_lastProduct);
        }

        public Dictionary<string, object> PurchaseFail(PurchaseFailSignal signal)
        {
            // Rounded down to whole milliseconds: a begin at 5.0 s and a failure at 7.4567 s give
            // 2456.
            int timeMs = Mathf.FloorToInt((Time.realtimeSinceStartup - _loadingTimeSeconds) * 1000);

            var datapoints = GetPurchaseDataPoints(_lastProduct);
            datapoints.Add("error_code", signal.ErrorCode);
            datapoints.Add("error_description", signal.ErrorDescription);
            datapoints.Add("load_ms", timeMs);
            return datapoints;
        }

        public Dictionary<string, object> PurchaseSuccess(PurchaseSuccessSignal signal)
        {
            int timeMs = Mathf.FloorToInt((Time.realtimeSinceStartup - _loadingTimeSeconds) * 1000);

            var datapoints = GetPurchaseDataPoints(_lastProduct);
            datapoints.Add("coins_gained", signal.TokensGained);
            // Medallions are reported as 0 while the machine is locked, whatever the signal
            // carries.
            datapoints.Add("mmachine_gained", _mmService.MachineIsUnlocked ? signal.MedallionsGained : 0);
            datapoints.Add("transaction_id", signal.TransactionId);
            datapoints.Add("load_ms", timeMs);
            return datapoints;
        }

        /// <summary>
        /// Works like the other overload but describes the given product instead of the last one
        /// begun; the timer is still the one PurchaseBegin started.
        /// </summary>
        public Dictionary<string, object> PurchaseSuccess(IStoreProduct product,PurchaseSuccessSignal signal)
        {
            int timeMs = Mathf.FloorToInt((Time.realtimeSinceStartup - _loadingTimeSeconds) * 1000);

            var datapoints = GetPurchaseDataPoints(product);
            datapoints.Add("coins_gained", signal.TokensGained);
            datapoints.Add("mmachine_gained", _mmService.MachineIsUnlocked ? signal.MedallionsGained : 0);
            datapoints.Add("transaction_id", signal.TransactionId);
            datapoints.Add("load_ms", timeMs);
            return datapoints;
        }

        public Dictionary<string, object> PurchaseCancelled()
        {
            int timeMs = Mathf.FloorToInt((Time.realtimeSinceStartup - _loadingTimeSeconds) * 1000);
            
            var datapoints = GetPurchaseDataPoints(_lastProduct);
            datapoints.Add("load_ms", timeMs);
            return datapoints;
        }

        public Dictionary<string, object> GetPurchaseDataPoints(IStoreProduct product)
        {
            // Starts at 1 and stays 1 for a null product, a product without a promo, or promotions
            // that are missing, disabled or not percentage multipliers.
            int productSaleMultiplier = 1;
            if (product != null&&product.HasPromo)
            {
                product.PromoData.PromotionsApplied.ForEach(promoId =>
                {
                    var promotion = _promotionService.Promotions.Find(prom => prom.Enabled && prom.Id == promoId);
                    if (promotion != null && promotion.Action.Type == ActionType.MultiplyPercentage)
                    {
                        // Each matching promotion multiplies in turn: a value of 100 gives a
                        // factor of 2, and two such promotions give 4.
                        productSaleMultiplier *= (promotion.Action.Value / 100) + 1;
                    }
                });
            }

            var datapoints = new Dictionary<string, object>()
            {
                {"multiplier", productSaleMultiplier},
            };

            // Without a product, only the multiplier is reported.
            if (product == null)
            {
                return datapoints;
            }
            
            datapoints.Add("usd_amount", product.Price.amount);

            if (product is BundleProduct bundle)
            {
                // A "token" bundle reports its balance as coins plus separate medallions, and a
                // "medallion" bundle reports zero coins and its balance as medallions. Any other
                // balance type adds neither key.
                if (bundle.BalanceType == "token")
                {
                    datapoints.Add("coins_total_amount", bundle.BalanceAmount);
                    datapoints.Add("mmachine_medallions", bundle.Medallions);
                }
                else if (bundle.BalanceType == "medallion")
                {
                    datapoints.Add("coins_total_amount", 0);
                    datapoints.Add("mmachine_medallions", bundle.BalanceAmount);
                }

                datapoints.Add("coins_base_amount", bundle.OriginalData.TokensAmount);
            }

            datapoints.Add("product_id", product.Sku);
            // The currency is always "usd", and currency_amount repeats the price already sent as
            // usd_amount.
            datapoints.Add("real_currency", "usd");
            datapoints.Add("currency_amount", product.Price.amount);
            return datapoints;
        }
    }
}
