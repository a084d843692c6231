// Stand-in for the user playing the store area's jobs from the lobby: the shop (an unpaid purchase), its promotion, a bonus code, winners rush and watch and earn.
using System;
using System.Collections.Generic;
using System.Linq;
using Frame.Authentication;
using Frame.ScreenManagement;
using Raltero.Modules.Ads;
using Raltero.Modules.Analytics;

using Raltero.Modules.Shop;
using Raltero.Modules.WinnersRush;
using Raltero.Services.AppCommands;
using Raltero.Services.DeepLinks;
using Zenject;
using Object = UnityEngine.Object;

namespace Start
{
    internal static partial class PlayJobs
    {
        private static bool Store(AppStart app)
        {
            var userId = app.Resolve<IUserModel>().User.Id;
            Func<long> tokens = () => app.Server.GetBalance(userId, "token");
            var bus = app.Resolve<SignalBus>();
            var ok = true;

            // The shop, opened as a store link opens it (OpenStoreCommand), shows its products and its promotion.
            var before = tokens();
            var displayed = false;
            bus.Subscribe<ShopDisplayedSignal>(() => displayed = true);
            bus.Fire(new OpenStoreSignal(null));
            ok &= app.RunUntil(() => displayed && Object.FindObjectOfType<GrandProductItemView>() != null, "the shop shown", 10);
            var shop = Object.FindObjectOfType<ShopView>();
            var rows = shop == null ? new GrandProductItemView[0] : shop.GetComponentsInChildren<GrandProductItemView>();
            Console.WriteLine($"[play] shop: {rows.Length} products shown ({string.Join(", ", rows.Select(r => ProductOf(r)).Select(p => $"{p?.Sku} {p?.Price.amount} for {p?.BalanceAmount} {p?.BalanceType}"))})");
            Console.WriteLine($"[play] shop promotion: {(shop != null && shop.PromoMsLeft > 0 ? $"shown, {TimeSpan.FromMilliseconds(shop.PromoMsLeft).TotalDays:0} days left" : "none")}");
            ok &= rows.Length > 0;

            // Buying the first product: the billing stand-in answers unpaid, the purchase fails, nothing is credited.
            string failure = null;
            bus.Subscribe<ShopPurchaseFailSignal>(s => failure = s.PurchaseSignal.ErrorDescription);
            ok &= app.Press(typeof(GrandProductItemView), "PriceButton");
            ok &= app.RunUntil(() => failure != null && Object.FindObjectOfType<ShopView>() == null, "the purchase's end", 10);
            Console.WriteLine($"[play] purchase of {ProductOf(rows.FirstOrDefault())?.Sku}: failed ({failure}), order cancelled {app.Server.Log.Any(l => l.Contains("/cancel -> 200"))}, tokens {before} -> {tokens()}");
            ok &= failure == "PaymentDeclined" && tokens() == before && !app.Server.Log.Any(l => l.Contains("/orders/verify"));

            // A bonus code (as its redeem link hands it over), entered twice: credited once.
            foreach (var attempt in new[] { 1, 2 })
            {
                before = tokens();
                string outcome = null;
                bus.Subscribe<GiftClaimedSignal>(s => outcome = $"credited {s.GiftAmount} {s.GiftCurrency}");
                bus.Subscribe<GiftClaimFailedSignal>(s => outcome = "refused: " + s.Reason);
                bus.Fire(new RedeemGiftSignal("welcome_tokens", DeepLinkSource.PushNotification, "bonus code", 0, null));
                ok &= app.RunUntil(() => outcome != null, $"bonus code {attempt}", 10);
                Console.WriteLine($"[play] bonus code welcome_tokens ({attempt}): {outcome}, tokens {before} -> {tokens()}");
                ok &= attempt == 2 ? outcome.StartsWith("refused") && tokens() == before : true;
            }

            // Winners rush: a win's contribution (as a game makes it), then the ranks as the rush popup's presenter shows them.
            var rush = app.Resolve<IWinnersRushService>();
            var contributed = false;
            rush.Contribute(1200, () => contributed = true);
            ok &= app.RunUntil(() => contributed, "the winners rush contribution", 10);
            var ranks = new RanksView();
            app.Resolve<Presenter<IWinnersRushView>>().RegisterView(ranks);
            ok &= app.RunUntil(() => ranks.Users != null, "the winners rush ranks", 10);
            var self = ranks.Users?.FirstOrDefault(u => u.UserId == userId);
            Console.WriteLine($"[play] winners rush: state {ranks.State}, tier {ranks.Tier}, {ranks.Users?.Count} ranked, me #{self?.Position} with {self?.Score}, reward pool {ranks.Pool}");
            ok &= self != null && self.Score >= 1200;

            // Watch and earn: the rewarded video for the lobby's placement, watched to the end.
            const string placement = "Bonus_Theater_Seam";
            var ads = app.Resolve<IAdsRewardedVideoService>();
            ok &= app.RunUntil(() => ads.IsAdAvailableForPlacementName(placement), "an ad for watch and earn", 10);
            before = tokens();
            string reward = null;
            ads.ShowRewardVideoAd(placement, "watchandearn", amount => reward = amount, error => reward = "failed: " + error, () => reward = "closed without reward");
            ok &= app.RunUntil(() => reward != null, "the watch and earn reward", 15);
            Console.WriteLine($"[play] watch and earn: reward {reward}, tokens {before} -> {tokens()}");
            ok &= long.TryParse(reward, out var amountWon) && tokens() == before + amountWon;
            return ok;
        }

        private static Raltero.Modules.Purchases.BundleProduct ProductOf(GrandProductItemView row)
        {
            return row == null ? null : (Raltero.Modules.Purchases.BundleProduct)typeof(GrandProductItemView)
                .GetField("_product", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(row);
        }

        /// <summary>What the rush popup shows (its view's part, without the art).</summary>
        private sealed class RanksView : IWinnersRushView
        {
            public List<RankedUserDataModel> Users;
            public TrophyTier Tier;
            public long Pool;
            public void UpdateUsersInfo(List<RankedUserDataModel> users) => Users = users;
            public void UpdateRewardsInfo(List<RewardInfoDataModel> rewards) { }
            public void UpdateResultsInfo(List<IResultDataModel> results, bool showIcon) { }
            public void SetTier(TrophyTier tier, bool plus) => Tier = tier;
            public void SetRewardPool(long newValue) => Pool = newValue;
            public void SetCountdown(long msLeft) { }
            public ViewState State { get; set; }
            public void HideNotificationIcons() { }
        }
    }
}
