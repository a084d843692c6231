/*
 * Tests the server's order verification, bonus code redemption and promotion badge through the
 * app's own services. The first test makes one paid purchase with PaidAnswer set, keeping its
 * receipt and order id. It then feeds receipts and orders back through the store service's
 * StartOrderAsync and FinishOrderAsync. The bonus code test fires the same redeem signal twice.
 * The badge test replaces the server's promotions, clears the promotion cache and refetches, then
 * reads the badge's Animator and TimerView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Frame.Authentication;
using Frame.Purchases;
using Raltero.Modules;
using Raltero.Modules.Analytics;
using Raltero.Modules.Purchases;
using Raltero.Modules.Shop;
using Raltero.Modules.TopBar;
using Raltero.Services.AppCommands;
using Raltero.Services.DeepLinks;
using Raltero.Tests.App;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

namespace Raltero.Tests.Store
{
    public class ShopPurchaseTests
    {
        [Fact]
        public void The_server_refuses_a_made_up_receipt_a_used_one_and_a_second_verify_of_an_order()
        {
            using var app = AppHarness.Boot();
            List<IStoreProduct> products = null;
            // The failure callback throws, so a catalogue error stops the test instead of hanging.
            app.Resolve<ShopHelper>().GetProducts(p => products = p, () => throw new InvalidOperationException("catalogue failed"));
            Assert.True(app.App.RunUntil(() => products != null, "the catalogue", 10));
            var product = products[0];
            var steps = new List<PurchaseStatusInfo>();
            StandardPurchasingModule.PaidAnswer = true;
            try
            {
                app.Resolve<IPurchaseService>().PurchaseItem(product, steps.Add);
                Assert.True(app.App.RunUntil(() => steps.Any(s => s.PurchaseStatus == PurchaseStatus.Completed), "the paid purchase", 10));
            }
            finally
            {
                StandardPurchasingModule.PaidAnswer = false;
            }
            // The purchase's last reported status is taken as the paid one, holding its receipt
            // and order id.
            var paid = steps.Last();
            var store = app.Resolve<IStoreService>();
            var user = app.Resolve<IUserModel>().User.Id;
            var afterPurchase = app.App.Server.GetBalance(user, "token");

            // Maps the verify callbacks to three words: accepted becomes "verified", an accepted
            // reply that was not pending becomes "not pending", and the failure callback becomes
            // "refused".
            string Finish(string receipt, string order)
            {
                string outcome = null;
                store.FinishOrderAsync(receipt, order, "USD", false, ok => outcome = ok ? "verified" : "not pending", () => outcome = "refused");
                app.App.RunUntil(() => outcome != null, "the verify", 10);
                return outcome;
            }
            // Starts a fresh order for the same product so each receipt below is tried against an
            // order of its own.
            string StartOrder()
            {
                string id = null;
                store.StartOrderAsync(product.Sku, "USD", false, o => id = o, () => throw new InvalidOperationException("start failed"));
                app.App.RunUntil(() => id != null, "the order", 10);
                return id;
            }

            // A receipt with a random transaction id and an empty payload, one the store never
            // issued.
            var madeUp = new JObject { ["Store"] = "StandIn", ["TransactionID"] = Guid.NewGuid().ToString("N"), ["Payload"] = "" }.ToString();
            Assert.Equal("refused", Finish(madeUp, StartOrder()));
            // The real receipt, already used, is refused for a new order. Verifying its own order
            // again only reports not pending.
            Assert.Equal("refused", Finish(paid.Receipt, StartOrder()));
            Assert.Equal("not pending", Finish(paid.Receipt, paid.OrderId));
            // None of the three attempts changes the balance after the purchase.
            Assert.Equal(afterPurchase, app.App.Server.GetBalance(user, "token"));
        }

        [Fact]
        public void A_bonus_code_is_redeemed_once_and_its_reward_credited()
        {
            using var app = AppHarness.Boot();
            var bus = app.Resolve<SignalBus>();
            var user = app.Resolve<IUserModel>().User.Id;
            var before = app.App.Server.GetBalance(user, "token");
            GiftClaimedSignal claimed = null;
            GiftClaimFailedSignal refused = null;
            bus.Subscribe<GiftClaimedSignal>(s => claimed = s);
            bus.Subscribe<GiftClaimFailedSignal>(s => refused = s);

            bus.Fire(new RedeemGiftSignal("welcome_tokens", DeepLinkSource.PushNotification, "bonus code", 0, null));
            Assert.True(app.App.RunUntil(() => claimed != null, "the code redeemed", 10));
            // The same code fired a second time reaches the failure signal instead of a second
            // claim.
            bus.Fire(new RedeemGiftSignal("welcome_tokens", DeepLinkSource.PushNotification, "bonus code", 0, null));
            Assert.True(app.App.RunUntil(() => refused != null, "the second redeem refused", 10));

            Assert.True(claimed.GiftAmount > 0);
            // Only the first redeem credits the balance, by exactly GiftAmount.
            Assert.Equal(before + claimed.GiftAmount.Value, app.App.Server.GetBalance(user, "token"));
        }

        [Fact]
        public void The_lobby_sale_badge_shows_the_enabled_store_promotion_of_highest_value_and_hides_without_one()
        {
            // Builds a server promotion that started a day ago and ends after the given days. Its
            // action multiplies balanceAmount by value.
            static JObject Promo(string id, int value, bool enabled, int days) => new JObject
            {
                ["_id"] = id, ["name"] = id, ["enabled"] = enabled, ["priority"] = 1,
                ["from"] = DateTime.UtcNow.AddDays(-1).ToString("o"), ["to"] = DateTime.UtcNow.AddDays(days).ToString("o"),
                ["action"] = new JObject { ["type"] = "MULTIPLY", ["value"] = value, ["field"] = "balanceAmount" }
            };
            using var app = AppHarness.Boot();
            var badge = Object.FindObjectOfType<BuyButtonSaleBadgeView>();
            Assert.NotNull(badge);
            var hidden = badge.GetComponentInChildren<Animator>();
            var timer = badge.GetComponentInChildren<TimerView>();
            var promotions = app.Resolve<IPromotionService>();
            // Replaces the server's promotions, clears the client cache so they are fetched again,
            // and waits until the fetch is done.
            void Refresh(params JObject[] current)
            {
                app.App.Server.Settings.Promotions = new JArray(current);
                promotions.CleanCache();
                var done = false;
                promotions.GetTodayPromotionsAsync(_ => done = true, () => throw new InvalidOperationException("promotions failed"));
                Assert.True(app.App.RunUntil(() => done, "the promotions", 10));
            }

            // The disabled promotion is skipped even though its value is highest, so the badge
            // shows triple (200), whose end lies 3 days out.
            Refresh(Promo("double", 150, true, 1), Promo("triple", 200, true, 3), Promo("off", 900, false, 5));
            Assert.False(hidden.GetBool("Hidden"));
            Assert.Equal(3, Math.Round(TimeSpan.FromMilliseconds(timer.MsLeft).TotalDays));

            // With only a disabled promotion left, the badge's Animator is set to Hidden.
            Refresh(Promo("off", 900, false, 5));
            Assert.True(hidden.GetBool("Hidden"));
        }
    }
}
