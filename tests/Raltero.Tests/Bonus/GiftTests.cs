/*
 * Redeems a gift link through the deep-link service, as a push notification would, and checks it
 * pays once. The first claim of welcome_tokens adds 5000 tokens on the server and then in the
 * client's balance model. A second claim gets a 400 from the server and leaves the balance
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Frame.Authentication;
using Frame.Balance;
using Raltero.Services.DeepLinks;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.Bonus
{
    public class GiftTests
    {
        /// <summary>A gift link as the lobby's banners and push notifications hand it to the app.</summary>
        static void Redeem(AppHarness app, string giftKey, System.Action done = null)
        {
            app.Resolve<IDeepLinkService>().ExecuteDeepLink(new Dictionary<string, string> { ["Type"] = "Redeem", ["Value"] = giftKey },
                done, DeepLinkSource.PushNotification);
        }

        [Fact]
        public void A_gift_link_is_claimed_once_crediting_its_reward_and_a_second_claim_credits_nothing()
        {
            using var app = AppHarness.Boot();
            var userId = app.Resolve<IUserModel>().User.Id;
            var before = app.App.Server.GetBalance(userId, "token");

            var done = false;
            Redeem(app, "welcome_tokens", () => done = true);
            Assert.True(app.App.RunUntil(() => done, "gift link done"));
            Assert.Equal(before + 5000, app.App.Server.GetBalance(userId, "token"));
            // The client model is polled separately from the server's count, since only the server
            // check is made right after done.
            Assert.True(app.App.RunUntil(() => app.Resolve<IBalanceModel>().GetBalance("token") == before + 5000, "balance shown"));

            Redeem(app, "welcome_tokens");
            // The second redeem passes no done callback, so the test waits for the refused request
            // in the server log instead.
            Assert.True(app.App.RunUntil(() => app.App.Server.Log.Contains("GET /gift/v1/claim/welcome_tokens -> 400"), "second claim refused"));
            Assert.Equal(before + 5000, app.App.Server.GetBalance(userId, "token"));
        }
    }
}
