/*
 * Stands in for the store backend with fixed in-memory answers. Every method invokes its success
 * callback synchronously, before returning, and none calls an error callback. Catalogue requests
 * share one product factory, order calls return constant results whatever their arguments, and
 * inventory is always empty. The constructor only writes a Unity debug log line.
 */
using Frame.Authentication;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Frame.Purchases.Mocks
{
    public class StoreServiceMock : IStoreService
    {
        private IAuthenticationService networkUserService;

        public StoreServiceMock(IAuthenticationService userService)
        {
            Debug.Log("StoreServiceMock::.ctor - StoreServiceMock initialized");
        }
     
        /// <summary>
        /// categoryKey is not consulted; every category yields the same twelve products.
        /// </summary>
        public void GetStoreProductsByCategoryAsync(string categoryKey, Action<List<IStoreProduct>> callback, Action error)
        {
            callback?.Invoke(GetFakeProductsList());
        }

        /// <summary>
        /// sku, currency and isVirtual are ignored; the order id is always "Order1".
        /// </summary>
        public void StartOrderAsync(string sku, string currency, bool isVirtual, Action<string> onCompleted, Action onError)
        {
            onCompleted?.Invoke("Order1");
        }

        /// <summary>
        /// onCompleted is called without a null check, so passing null throws
        /// NullReferenceException here, unlike the ?.-guarded methods; the receipt and other
        /// arguments are ignored.
        /// </summary>
        public void FinishOrderAsync(string receipt, string id, string currency, bool isVirtual, Action<bool> onCompleted, Action onError)
        {
            onCompleted(true);
        }

        /// <summary>
        /// Reports success for any id and reason; onCompleted must be non-null, as in
        /// FinishOrderAsync.
        /// </summary>
        public void CancelOrderAsync(string id, Action<bool> onCompleted, string reason)
        {
            onCompleted(true);
        }

        /// <summary>
        /// Any sku returns this same product. It is the only product here with PromoData, whose id
        /// list holds "id1", the id of the first promotion built by PromotionServiceMock, and with
        /// VirtualCurrencyOriginalData; its attribute dictionary is empty and onCompleted is
        /// unguarded.
        /// </summary>
        public void GetProductBySkuAsync(string sku, Action<IStoreProduct> onCompleted, Action<string> onError)
        {
            onCompleted(new VirtualCurrencyProduct("RALTEROCasinoTokensOption1", "RALTEROCasinoTokensOption1", new List<ProductPrice>() {new ProductPrice(ProductPrice.CurrencyType.REAL, "", 99.98999786376953)}, new List<NativeStoreProductId>() {new NativeStoreProductId("gsncasinotokensmesmooption13", "GOOGLE_PLAY"), new NativeStoreProductId("gsncasinotokensmesmooption13", "APP_STORE")}, new Dictionary<string, object>(), new PromoData(new List<string>() {"id1"}), new VirtualCurrencyOriginalData(3000000L)));
        }

        /// <summary>
        /// Returns the same list as the category call.
        /// </summary>
        public void GetStoreProducts(Action<List<IStoreProduct>> callback, Action error)
        {
            callback?.Invoke(GetFakeProductsList());
        }

        /// <summary>
        /// Builds new list and product objects on every call, so one caller changing its result
        /// does not affect another.
        /// </summary>
        private List<IStoreProduct> GetFakeProductsList()
        {
            var products = new List<IStoreProduct>();
            
            // Six "chip" products follow, ordered from the highest price and balance amount to the
            // lowest. Only this first one lists a GOOGLE_PLAY id alone; the rest add an APP_STORE
            // entry with the same id. Each product's id equals its name, every price is REAL with
            // an empty currency string, and PromoData and original data are null. Balance amounts
            // are boxed ints in the attribute dictionary; 1500000000 still fits below
            // int.MaxValue, 2147483647.
            products.Add(new VirtualCurrencyProduct("GrandTokensOption1", "GrandTokensOption1", new List<ProductPrice>() {new ProductPrice(ProductPrice.CurrencyType.REAL, "", 144.1999969482422)}, new List<NativeStoreProductId>() {new NativeStoreProductId("dev_224_8675309140430224908_224", "GOOGLE_PLAY")}, new Dictionary<string, object>() {{VirtualCurrencyProduct.Attributes.BalanceAmount, 1500000000}, {VirtualCurrencyProduct.Attributes.BalanceType, "chip"}}, (PromoData) null, (VirtualCurrencyOriginalData) null));
            products.Add(new VirtualCurrencyProduct("GrandTokensOption2", "GrandTokensOption2", new List<ProductPrice>() {new ProductPrice(ProductPrice.CurrencyType.REAL, "", 89.98999786376953)}, new List<NativeStoreProductId>() {new NativeStoreProductId("dev_48_8675309130208043809_48", "GOOGLE_PLAY"), new NativeStoreProductId("dev_48_8675309130208043809_48", "APP_STORE")}, new Dictionary<string, object>() {{VirtualCurrencyProduct.Attributes.BalanceAmount, 672000000}, {VirtualCurrencyProduct.Attributes.BalanceType, "chip"}}, (PromoData) null, (VirtualCurrencyOriginalData) null));
            products.Add(new VirtualCurrencyProduct("GrandTokensOption3", "GrandTokensOption3", new List<ProductPrice>() {new ProductPrice(ProductPrice.CurrencyType.REAL, "", 44.9900016784668)}, new List<NativeStoreProductId>() {new NativeStoreProductId("dev_165_8675309130506235405_165", "GOOGLE_PLAY"), new NativeStoreProductId("dev_165_8675309130506235405_165", "APP_STORE")}, new Dictionary<string, object>() {{VirtualCurrencyProduct.Attributes.BalanceAmount, 252000000}, {VirtualCurrencyProduct.Attributes.BalanceType, "chip"}}, (PromoData) null, (VirtualCurrencyOriginalData) null));
            products.Add(new VirtualCurrencyProduct("GrandTokensOption4", "GrandTokensOption4", new List<ProductPrice>() {new ProductPrice(ProductPrice.CurrencyType.REAL, "", 17.989999771118164)}, new List<NativeStoreProductId>() {new NativeStoreProductId("dev_163_8675309130506234519_163", "GOOGLE_PLAY"), new NativeStoreProductId("dev_163_8675309130506234519_163", "APP_STORE")}, new Dictionary<string, object>() {{VirtualCurrencyProduct.Attributes.BalanceAmount, 81000000}, {VirtualCurrencyProduct.Attributes.BalanceType, "chip"}}, (PromoData) null, (VirtualCurrencyOriginalData) null));
            products.Add(new VirtualCurrencyProduct("GrandTokensOption5", "GrandTokensOption5", new List<ProductPrice>() {new ProductPrice(ProductPrice.CurrencyType.REAL, "", 8.989999771118164)}, new List<NativeStoreProductId>() {new NativeStoreProductId("dev_162_8675309130506234044_162", "GOOGLE_PLAY"), new NativeStoreProductId("dev_162_8675309130506234044_162", "APP_STORE")}, new Dictionary<string, object>() {{VirtualCurrencyProduct.Attributes.BalanceAmount, 30000000}, {VirtualCurrencyProduct.Attributes.BalanceType, "chip"}}, (PromoData) null, (VirtualCurrencyOriginalData) null));
            products.Add(new VirtualCurrencyProduct("GrandTokensOption6", "GrandTokensOption6", new List<ProductPrice>() {new ProductPrice(ProductPrice.CurrencyType.REAL, "", 4.489999771118164)}, new List<NativeStoreProductId>() {new NativeStoreProductId("dev_4_8675309120724205302_4", "GOOGLE_PLAY"), new NativeStoreProductId("dev_4_8675309120724205302_4", "APP_STORE")}, new Dictionary<string, object>() {{VirtualCurrencyProduct.Attributes.BalanceAmount, 15000000}, {VirtualCurrencyProduct.Attributes.BalanceType, "chip"}}, (PromoData) null, (VirtualCurrencyOriginalData) null));

            // Six "gold" products, again in descending order: prices from 89.99 down to 3.59 and
            // balances from 3500 down to 80, each with both store ids.
            products.Add(new VirtualCurrencyProduct("GrandGoldOption1", "GrandGoldOption1", new List<ProductPrice>() {new ProductPrice(ProductPrice.CurrencyType.REAL, "", 89.98999786376953)}, new List<NativeStoreProductId>() {new NativeStoreProductId("dev_29_8675309121213000534_29", "GOOGLE_PLAY"), new NativeStoreProductId("dev_29_8675309121213000534_29", "APP_STORE")}, new Dictionary<string, object>() {{VirtualCurrencyProduct.Attributes.BalanceAmount, 3500}, {VirtualCurrencyProduct.Attributes.BalanceType, "gold"}}, (PromoData) null, (VirtualCurrencyOriginalData) null));
            products.Add(new VirtualCurrencyProduct("GrandGoldOption2", "GrandGoldOption2", new List<ProductPrice>() {new ProductPrice(ProductPrice.CurrencyType.REAL, "", 44.9900016784668)}, new List<NativeStoreProductId>() {new NativeStoreProductId("dev_1_8675309120724204636_1", "GOOGLE_PLAY"), new NativeStoreProductId("dev_1_8675309120724204636_1", "APP_STORE")}, new Dictionary<string, object>() {{VirtualCurrencyProduct.Attributes.BalanceAmount, 1400}, {VirtualCurrencyProduct.Attributes.BalanceType, "gold"}}, (PromoData) null, (VirtualCurrencyOriginalData) null));
            products.Add(new VirtualCurrencyProduct("GrandGoldOption3", "GrandGoldOption3", new List<ProductPrice>() {new ProductPrice(ProductPrice.CurrencyType.REAL, "", 21.989999771118164)}, new List<NativeStoreProductId>() {new NativeStoreProductId("dev_9_8675309120724204559_9", "GOOGLE_PLAY"), new NativeStoreProductId("dev_9_8675309120724204559_9", "APP_STORE")}, new Dictionary<string, object>() {{VirtualCurrencyProduct.Attributes.BalanceAmount, 620}, {VirtualCurrencyProduct.Attributes.BalanceType, "gold"}}, (PromoData) null, (VirtualCurrencyOriginalData) null));
            products.Add(new VirtualCurrencyProduct("GrandGoldOption4", "GrandGoldOption4", new List<ProductPrice>() {new ProductPrice(ProductPrice.CurrencyType.REAL, "", 13.989999771118164)}, new List<NativeStoreProductId>() {new NativeStoreProductId("dev_44_8675309130122194452_44", "GOOGLE_PLAY"), new NativeStoreProductId("dev_44_8675309130122194452_44", "APP_STORE")}, new Dictionary<string, object>() {{VirtualCurrencyProduct.Attributes.BalanceAmount, 300}, {VirtualCurrencyProduct.Attributes.BalanceType, "gold"}}, (PromoData) null, (VirtualCurrencyOriginalData) null));
            products.Add(new VirtualCurrencyProduct("GrandGoldOption5", "GrandGoldOption5", new List<ProductPrice>() {new ProductPrice(ProductPrice.CurrencyType.REAL, "", 8.989999771118164)}, new List<NativeStoreProductId>() {new NativeStoreProductId("dev_8_8675309120724204450_8", "GOOGLE_PLAY"), new NativeStoreProductId("dev_8_8675309120724204450_8", "APP_STORE")}, new Dictionary<string, object>() {{VirtualCurrencyProduct.Attributes.BalanceAmount, 200}, {VirtualCurrencyProduct.Attributes.BalanceType, "gold"}}, (PromoData) null, (VirtualCurrencyOriginalData) null));
            products.Add(new VirtualCurrencyProduct("GrandGoldOption6", "GrandGoldOption6", new List<ProductPrice>() {new ProductPrice(ProductPrice.CurrencyType.REAL, "", 3.5899999141693115)}, new List<NativeStoreProductId>() {new NativeStoreProductId("dev_42_8675309130122193933_42", "GOOGLE_PLAY"), new NativeStoreProductId("dev_42_8675309130122193933_42", "APP_STORE")}, new Dictionary<string, object>() {{VirtualCurrencyProduct.Attributes.BalanceAmount, 80}, {VirtualCurrencyProduct.Attributes.BalanceType, "gold"}}, (PromoData) null, (VirtualCurrencyOriginalData) null));

            // Twelve products in total, chips first and then gold, in the order they were added.
            return products;
        }

        /// <summary>
        /// queryParams is ignored; a fresh empty list is returned, and errorCallback is never
        /// invoked.
        /// </summary>
        public void GetInventory(Dictionary<string, string> queryParams, Action<List<IStoreProduct>> successCallback, Action errorCallback)
        {
            successCallback?.Invoke(new List<IStoreProduct>());
        }
    }
}
