using System;
using System.Collections.Generic;
using System.Linq;
using Frame.Purchases;
using Raltero.Modules.Gift;
using Raltero.Modules.Promotions;
using Raltero.Modules.Purchases;
using Raltero.Modules.Shop;
using Raltero.Services.DeepLinks;
using Newtonsoft.Json.Linq;
using Raltero.Tests.Lobby;
using Xunit;
using Zenject;

namespace Raltero.Tests.Store
{
    public class ShopPurchaseTests
    {
        /// <summary>The app scene with a guest logged in; <paramref name="data"/> changes the server's data first.</summary>
        static LobbyScene Open(Action<SeamServerStub.SeamServerSettings> data = null)
        {
            var app = new LobbyScene();
            data?.Invoke(app.Server.Settings);
            app.LoginAsGuest();
            return app;
        }

        static List<IStoreProduct> ShopProducts(LobbyScene app)
        {
            List<IStoreProduct> products = null;
            app.Container.Resolve<ShopHelper>().GetProducts(p => products = p, () => throw new InvalidOperationException("catalogue failed"));
            app.RunUntil(() => products != null);
            return products;
        }

        static IPurchaseService ReadyPurchaseService(LobbyScene app)
        {
            var purchases = app.Container.Resolve<IPurchaseService>();
            var ready = false;
            purchases.Setup(() => ready = true, null);
            app.RunUntil(() => ready);
            Assert.Equal(PurchaseServiceStatus.Ready, purchases.Status);
            return purchases;
        }

        static List<PurchaseStatusInfo> Buy(LobbyScene app, IPurchaseService purchases, IStoreProduct product)
        {
            var steps = new List<PurchaseStatusInfo>();
            purchases.PurchaseItem(product, steps.Add);
            app.RunUntil(() => steps.Any(s => s.PurchaseStatus == PurchaseStatus.Completed || s.PurchaseStatus == PurchaseStatus.Error));
            return steps;
        }

        [Fact]
        public void The_shop_lists_the_catalogue_categories_bundles()
        {
            using var app = Open();

            var products = ShopProducts(app);

            Assert.Equal(new[] { "tokens_small", "tokens_large" }, products.Select(p => p.Sku));
            var large = Assert.IsType<BundleProduct>(products[1]);
            Assert.Equal(60000, large.BalanceAmount);
            Assert.True(large.IsBestValue);
        }

        [Fact]
        public void A_purchase_the_store_does_not_charge_fails_cancels_its_order_and_credits_nothing()
        {
            using var app = Open();
            var product = ShopProducts(app)[0];
            var before = app.ServerBalance("token");

            var steps = Buy(app, ReadyPurchaseService(app), product);

            Assert.Equal(new[] { PurchaseStatus.Started, PurchaseStatus.Pending, PurchaseStatus.Error }, steps.Select(s => s.PurchaseStatus));
            Assert.Equal("PaymentDeclined", steps.Last().Message);
            app.RunUntil(() => app.Server.Log.Any(l => l.Contains("/cancel -> 200")));
            Assert.DoesNotContain(app.Server.Log, l => l.Contains("/orders/verify"));
            Assert.Equal(before, app.ServerBalance("token"));
        }

        [Fact]
        public void A_purchase_the_store_charges_is_verified_by_the_server_and_credited()
        {
            using var app = Open();
            var product = (BundleProduct)ShopProducts(app)[1];
            var before = app.ServerBalance("token");
            var purchases = ReadyPurchaseService(app);
            UnityEngine.Purchasing.StandardPurchasingModule.PaidAnswer = true;

            var steps = Buy(app, purchases, product);

            Assert.Equal(PurchaseStatus.Completed, steps.Last().PurchaseStatus);
            Assert.Contains("POST /store/v1/orders/verify -> 200", app.Server.Log);
            Assert.Equal(before + product.BalanceAmount, app.ServerBalance("token"));
            Assert.Empty(purchases.PendingPurchases);
        }

        [Fact]
        public void The_server_refuses_a_made_up_receipt_a_used_one_and_a_second_verify_of_an_order()
        {
            using var app = Open();
            var product = ShopProducts(app)[0];
            var purchases = ReadyPurchaseService(app);
            UnityEngine.Purchasing.StandardPurchasingModule.PaidAnswer = true;
            var paid = Buy(app, purchases, product).Last();
            var store = app.Container.Resolve<IStoreService>();
            var afterPurchase = app.ServerBalance("token");

            string Finish(string receipt, string order)
            {
                string outcome = null;
                store.FinishOrderAsync(receipt, order, "USD", false, ok => outcome = ok ? "verified" : "not pending", () => outcome = "refused");
                app.RunUntil(() => outcome != null);
                return outcome;
            }
            string StartOrder()
            {
                string id = null;
                store.StartOrderAsync(product.Sku, "USD", false, o => id = o, () => throw new InvalidOperationException("start failed"));
                app.RunUntil(() => id != null);
                return id;
            }

            var madeUp = new JObject { ["Store"] = "StandIn", ["TransactionID"] = Guid.NewGuid().ToString("N"), ["Payload"] = "" }.ToString();
            Assert.Equal("refused", Finish(madeUp, StartOrder()));
            Assert.Equal("refused", Finish(paid.Receipt, StartOrder()));
            Assert.Equal("not pending", Finish(paid.Receipt, paid.OrderId));
            Assert.Equal(afterPurchase, app.ServerBalance("token"));
        }

        [Fact]
        public void A_purchase_before_the_store_is_set_up_fails_without_opening_an_order()
        {
            using var app = Open();
            var product = ShopProducts(app)[0];

            var steps = Buy(app, app.Container.Resolve<IPurchaseService>(), product);

            Assert.Equal("Store is not ready", Assert.Single(steps).Message);
            Assert.DoesNotContain(app.Server.Log, l => l.Contains("/orders/start"));
        }

        [Fact]
        public void A_bonus_code_is_redeemed_once_and_its_reward_credited()
        {
            using var app = Open();
            var gifts = app.Container.Resolve<IGiftService>();
            var before = app.ServerBalance("token");
            DeeplinkGiftDTO reward = null, refused = null;

            gifts.Redeem("welcome_tokens", g => reward = g, (g, _) => refused = g);
            app.RunUntil(() => reward != null);
            gifts.Redeem("welcome_tokens", g => reward = g, (g, _) => refused = g);
            app.RunUntil(() => refused != null);

            Assert.Equal(("token", before + reward.Amount), (reward.Type, app.ServerBalance("token")));
            Assert.True(reward.Amount > 0);
        }

        [Fact]
        public void The_current_store_promotion_with_the_highest_value_is_shown()
        {
            static JObject Promo(string id, int value, bool enabled) => new JObject
            {
                ["_id"] = id, ["name"] = id, ["enabled"] = enabled, ["priority"] = 1,
                ["from"] = DateTime.UtcNow.AddDays(-1).ToString("o"), ["to"] = DateTime.UtcNow.AddDays(1).ToString("o"),
                ["action"] = new JObject { ["type"] = "MULTIPLY", ["value"] = value, ["field"] = "balanceAmount" }
            };
            using var app = Open(data => data.Promotions = new JArray(Promo("double", 100, true), Promo("triple", 200, true), Promo("off", 900, false)));
            List<Promotion> current = null;

            app.Container.Resolve<IPromotionService>().GetTodayPromotionsAsync(p => current = p, () => throw new InvalidOperationException("promotions failed"));
            app.RunUntil(() => current != null);
            var view = new PromotionView();
            app.Container.Resolve<Presenter<IPromotionView>>().RegisterView(view);

            Assert.Equal(new[] { "double", "triple", "off" }, current.Select(p => p.Id));
            Assert.True(view.Active);
            Assert.Equal("triple", view.Shown.Id);
        }

        sealed class PromotionView : IPromotionView
        {
            public bool Active;
            public Promotion Shown;
            public void SetPromoView(Promotion promotion) => Shown = promotion;
            public void SetPromotionActive(bool active) => Active = active;
            public void OnPromotionEnds() => Shown = null;
        }
    }
}
