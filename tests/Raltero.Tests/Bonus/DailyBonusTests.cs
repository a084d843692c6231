/*
 * Checks the daily bonus against the test server. Once the config loads with multipliers 1 to 3,
 * the first fetch claims streak day one and credits the awarded tokens. A second fetch the same
 * day reports not ready and credits nothing more. The second test marks three FTUE steps done and
 * restarts the app, then expects the daily popup to appear, pay and close on its own.
 */
using System;
using Frame.Authentication;
using Frame.Balance;
using Raltero.Modules.DailyBonus;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.RefreshAppService;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.Bonus
{
    public class DailyBonusTests
    {
        [Fact]
        public void The_daily_bonus_pays_the_first_streak_day_once_and_is_not_ready_again_the_same_day()
        {
            using var app = AppHarness.Boot();
            var service = app.Resolve<IDailyBonusService>();
            var userId = app.Resolve<IUserModel>().User.Id;
            var before = app.App.Server.GetBalance(userId, "token");

            var configured = false;
            // RunUntil polls the flag set by the success callback; the failure callback throws
            // rather than setting it.
            service.GetDailyBonusConfig(() => configured = true, () => throw new Exception("config failed"));
            Assert.True(app.App.RunUntil(() => configured, "daily bonus config"));
            Assert.Equal(new[] { 1, 1.5, 2, 2.5, 3 }, service.DailyBonusConfig.DailyMultipliers);

            var fetched = false;
            service.FetchDailyBonus(() => fetched = true, () => throw new Exception("fetch failed"));
            Assert.True(app.App.RunUntil(() => fetched, "daily bonus claimed"));
            Assert.True(service.DailyBonus.Ready);
            Assert.Equal(1, service.DailyBonus.Streak);
            Assert.Equal(before + service.DailyBonus.AwardedBonus, app.App.Server.GetBalance(userId, "token"));

            fetched = false;
            service.FetchDailyBonus(() => fetched = true, () => throw new Exception("fetch failed"));
            Assert.True(app.App.RunUntil(() => fetched, "second daily claim answered"));
            Assert.False(service.DailyBonus.Ready);
            // The fixed 10000 equals the first claim's award. The balance staying there shows the
            // second fetch answered without paying.
            Assert.Equal(before + 10000, app.App.Server.GetBalance(userId, "token"));
        }

        [Fact]
        public void A_returning_player_gets_the_daily_bonus_popup_on_the_dashboard_which_pays_it_and_closes()
        {
            using var app = AppHarness.Boot();
            var userId = app.Resolve<IUserModel>().User.Id;
            var before = app.App.Server.GetBalance(userId, "token");
            var user = app.Resolve<IGrandUser>();
            foreach (var ftue in new[] { "dashboardFirst", "dashboardSecond", "dailyBonus" }) user.CompleteFTUE(ftue);

            // Nothing in the test touches the popup after the restart, so it must first appear
            // within 30 and then pay and disappear within 20 by its own flow.
            app.Resolve<IRefreshAppService>().ForceRestart();
            Assert.True(app.App.RunUntil(() => UnityEngine.Object.FindObjectOfType<DailyBonusView>() != null, "the daily bonus popup", 30));
            Assert.True(app.App.RunUntil(() => UnityEngine.Object.FindObjectOfType<DailyBonusView>() == null, "the popup paid and closed", 20));

            Assert.Equal(before + 10000, app.App.Server.GetBalance(userId, "token"));
            // The credit must show both on the server and in the client's balance model.
            Assert.Equal(before + 10000, app.Resolve<IBalanceModel>().GetBalance("token"));
            Assert.False(app.Resolve<IDailyBonusService>().DailyBonus.Ready);
        }
    }
}
