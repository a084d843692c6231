/*
 * Store service that converts each store product into a project product class chosen by its
 * attribute set id. Balance shop items become BundleProduct, game machine items become a game
 * machine reward product, balance products become a balance reward product, and anything else
 * becomes a BoostProduct. Each result keeps the base product's sku, name, store ids and promo
 * data, and takes its prices and attributes from the store product.
 */
using System;
using Frame.Authentication;
using Frame.Purchases;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.Slot.Connection.Slot.Game;
using Seam.SDK.store.Model;
using UnityEngine;

namespace Raltero.Modules.Purchases
{
    public class GrandStoreService : DefaultStoreService
    {
        public GrandStoreService(SeamEnvironment environment, SeamOptions options, IAuthenticationService authenticationService) : base(environment, options, authenticationService) { }

        protected override IStoreProduct GetPurchasableProductFromSeamProduct(StoreV1ProductModel seamProduct)
        {
            // The base conversion runs first for every product, even though only some of its
            // fields are reused.
            var baseProduct = base.GetPurchasableProductFromSeamProduct(seamProduct);
            
            if (seamProduct.attributeSet._id == "BalanceShopAttributes")
            {
                var originalData = baseProduct.OriginalData;
                if (!(originalData is VirtualCurrencyOriginalData))
                {
                    // The default implementation expects 'baseCurrency' to be set for a balance item and will crash if it's not.
                    // Strings using useGenericProductKit won't have this set to avoid localization failures.
                    // We'll just build a vc original data object with a dummy value for consistency.
                    originalData = new VirtualCurrencyOriginalData(Convert.ToInt64(seamProduct._originalDoc?.attributeSet.attributes?[VirtualCurrencyProduct.Attributes.BalanceAmount]));
                }

                return new BundleProduct(
                    baseProduct.Sku,
                    baseProduct.Name,
                    ConvertPrices(seamProduct),
                    baseProduct.StoreIds,
                    seamProduct.attributeSet.attributes,
                    baseProduct.PromoData,
                    (VirtualCurrencyOriginalData)originalData);
            }

            // Machine and balance reward products get no original data.
            if (seamProduct.attributeSet._id == "GameMachineAttributes")
            {
                return new Rewards.GameMachineRewardProduct(
                    baseProduct.Sku,
                    baseProduct.Name,
                    ConvertPrices(seamProduct),
                    baseProduct.StoreIds,
                    seamProduct.attributeSet.attributes,
                    baseProduct.PromoData);
            }
            
            if (seamProduct.attributeSet._id == "BalanceProductsAttributes")
            {
                return new Rewards.GrandBalanceRewardProduct(
                    baseProduct.Sku,
                    baseProduct.Name,
                    ConvertPrices(seamProduct),
                    baseProduct.StoreIds,
                    seamProduct.attributeSet.attributes,
                    baseProduct.PromoData);
            }

            // Any attribute set id not matched above ends here.
            return new BoostProduct(
                baseProduct.Sku,
                baseProduct.Name,
                ConvertPrices(seamProduct),
                baseProduct.StoreIds,
                seamProduct.attributeSet.attributes,
                baseProduct.PromoData);
        }
    }
}
