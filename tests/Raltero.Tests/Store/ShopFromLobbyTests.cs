/*
 * Opens the shop from the lobby the way a store link does and follows a purchase to its end.
 * OpenShop subscribes to the displayed signal before firing OpenStoreSignal, then returns the
 * product views under the ShopView. The purchase tests press a product's price button. They then
 * read the shop signals, the server's request log and the server balance. The static
 * StandardPurchasingModule.PaidAnswer flag decides whether the store charges the purchase. It
 * stays false unless a test sets it.
 */
using System.Linq;
using Frame.Authentication;
using Frame.FeatureConfig;
using Newtonsoft.Json.Linq;
using Raltero.Modules.Analytics;
using Raltero.Modules.Shop;
using Raltero.Services.AppCommands;
using Raltero.Tests.App;
using UnityEngine.Purchasing;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

namespace Raltero.Tests.Store
{
    public class ShopFromLobbyTests
    {
        /// <summary>Opens the shop as a store link does and waits until its products are shown.</summary>
        static GrandProductItemView[] OpenShop(AppHarness app)
        {
            // Subscribing before the signal fires keeps the displayed signal from being missed.
            var displayed = false;
            app.Resolve<SignalBus>().Subscribe<ShopDisplayedSignal>(() => displayed = true);
            app.Resolve<SignalBus>().Fire(new OpenStoreSignal(null));
            Assert.True(app.App.RunUntil(() => displayed, "the shop shown", 10));
            return Object.FindObjectOfType<ShopView>().GetComponentsInChildren<GrandProductItemView>();
        }

        [Fact]
        public void The_shop_opened_from_the_lobby_shows_the_catalogue_and_an_unpaid_purchase_ends_in_its_failure_credits_nothing()
        {
            using var app = AppHarness.Boot();
            var user = app.Resolve<IUserModel>().User.Id;
            var before = app.App.Server.GetBalance(user, "token");
            string failure = null;
            app.Resolve<SignalBus>().Subscribe<ShopPurchaseFailSignal>(s => failure = s.PurchaseSignal.ErrorDescription);

            // The catalogue shows two products.
            Assert.Equal(2, OpenShop(app).Length);
            // Press finds a button named PriceButton on a GrandProductItemView and presses it; it
            // returns false if there is none.
            Assert.True(app.App.Press(typeof(GrandProductItemView), "PriceButton"));
            // The order's cancel is awaited too: the failure is shown while it is on its way.
            Assert.True(app.App.RunUntil(() => failure != null && Object.FindObjectOfType<ShopView>() == null
                && app.App.Server.Log.Any(l => l.Contains("/cancel -> ")), "the purchase's end", 10));

            // With PaidAnswer left false the store declines, the order is cancelled on the server,
            // verify is never called, and nothing is credited.
            Assert.Equal("PaymentDeclined", failure);
            Assert.Contains(app.App.Server.Log, l => l.Contains("/cancel -> 200"));
            Assert.DoesNotContain(app.App.Server.Log, l => l.Contains("/orders/verify"));
            Assert.Equal(before, app.App.Server.GetBalance(user, "token"));
        }

        [Fact]
        public void A_purchase_the_store_charges_is_verified_by_the_server_and_credited()
        {
            using var app = AppHarness.Boot();
            var user = app.Resolve<IUserModel>().User.Id;
            var before = app.App.Server.GetBalance(user, "token");
            ShopPurchaseCompletedSignal completed = null;
            app.Resolve<SignalBus>().Subscribe<ShopPurchaseCompletedSignal>(s => completed = s);
            OpenShop(app);

            // The flag is static, so the finally block puts it back to false even if the wait
            // fails, keeping other tests unpaid.
            StandardPurchasingModule.PaidAnswer = true;
            try
            {
                Assert.True(app.App.Press(typeof(GrandProductItemView), "PriceButton"));
                Assert.True(app.App.RunUntil(() => completed != null, "the purchase's end", 10));
            }
            finally
            {
                StandardPurchasingModule.PaidAnswer = false;
            }

            // A charged purchase is verified on the server before the shop signals completion, and
            // the credit equals TokensGained.
            Assert.Contains("POST /store/v1/orders/verify -> 200", app.App.Server.Log);
            Assert.True(completed.PurchaseSignal.TokensGained > 0);
            Assert.Equal(before + completed.PurchaseSignal.TokensGained, app.App.Server.GetBalance(user, "token"));
        }

        [Fact]
        public void A_user_config_without_the_store_flag_still_opens_the_shop_with_its_catalogue()
        {
            // Removes the store.isEnabled entry from the user feature configs in the boot
            // settings; First throws if the entry is missing.
            using var app = AppHarness.Boot(editSettings: settings =>
                ((JArray)settings["installers"]["Frame.Networking.SeamMonoInstaller"]["userFeatureConfigs"]).First(key => (string)key == "store.isEnabled").Remove());
            // The flag is then absent from the feature config, yet the shop still opens with both
            // products.
            Assert.False(app.Resolve<IFeatureConfigModel>().TryGetConfigValueAsBool("store.isEnabled", out _));

            Assert.Equal(2, OpenShop(app).Length);
        }
    }
}
