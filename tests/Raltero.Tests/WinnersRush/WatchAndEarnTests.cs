/*
 * Checks that a rewarded video credits its token reward exactly once. The first test drives the
 * ads service directly. The second goes through the lobby machine and its popup after a forced
 * restart. Each test boots its own harness, reads the server balance before acting, and checks it
 * again after a further wait, so a second credit would show up.
 */
using System;
using System.Collections.Generic;
using Frame.Authentication;
using Frame.Balance;
using Frame.Orchestration;
using Frame.ScreenManagement;
using Raltero.Modules.Ads;
using Raltero.Modules.RefreshAppService;
using Raltero.Modules.WatchAndEarn;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.WinnersRush
{
    public class WatchAndEarnTests
    {
        /// <summary>
        /// Both tests use this placement name, and each waits for the ads service to report an ad
        /// for it before showing one.
        /// </summary>
        const string Placement = "Bonus_Theater_Seam";

        [Fact]
        public void Watching_a_rewarded_video_to_the_end_credits_its_reward_once()
        {
            using var app = AppHarness.Boot();
            var user = app.Resolve<IUserModel>().User.Id;
            var ads = app.Resolve<IAdsRewardedVideoService>();
            Assert.True(app.App.RunUntil(() => ads.IsAdAvailableForPlacementName(Placement), "an ad for the placement", 10));
            long before = app.App.Server.GetBalance(user, "token");

            string credited = null;
            // The error and closed callbacks throw, so the reward callback is the only expected
            // outcome; it delivers the amount as a string.
            ads.ShowRewardVideoAd(Placement, "watchandearn", amount => credited = amount, error => throw new Exception(error), () => throw new Exception("closed without reward"));
            Assert.True(app.App.RunUntil(() => credited != null, "the reward", 15));

            Assert.Equal("5000", credited);
            Assert.Equal(before + 5000, app.App.Server.GetBalance(user, "token"));
            // Waiting for the next ad gives time for any repeated credit to land before the
            // balance is checked again.
            Assert.True(app.App.RunUntil(() => ads.IsAdAvailableForPlacementName(Placement), "the next ad", 10));
            Assert.Equal(before + 5000, app.App.Server.GetBalance(user, "token"));
        }

        [Fact]
        public void The_lobby_machine_s_reward_popup_credits_the_reward_to_the_hud_balance_once()
        {
            using var app = AppHarness.Boot();
            var user = app.Resolve<IUserModel>().User.Id;
            var states = new List<string>();
            // Records each transition's destination, so the wait can confirm that a RESTART
            // actually happened and not only that the dashboard is showing.
            app.Resolve<AppOrchestrator>().OnTransitioned(t => states.Add(t.Destination));
            // The flag is set on the server settings, then the app is restarted so it boots again
            // with watch and earn enabled.
            app.App.Server.Settings.FeatureConfig["watchAndEarn.isEnabled"] = true;
            app.Resolve<IRefreshAppService>().ForceRestart();
            WatchAndEarnView view = null;
            // The view is captured by assignment inside the predicate, and an ad must be ready for
            // the placement before the click.
            Assert.True(app.App.RunUntil(() => states.Contains("RESTART") && app.App.State == "DASHBOARD" && (view = UnityEngine.Object.FindObjectOfType<WatchAndEarnView>()) != null
                && app.Resolve<IAdsRewardedVideoService>().IsAdAvailableForPlacementName(Placement), "the watch and earn machine", 30));
            long before = app.App.Server.GetBalance(user, "token");

            view.OnClick();
            // Retries until the popup exists and its positive button has been pressed.
            Assert.True(app.App.RunUntil(() => app.App.Press(typeof(MultiusePopUpView), "buttonPositive"), "the reward popup", 20));
            // The HUD balance model is checked on its own, apart from the server balance.
            Assert.True(app.App.RunUntil(() => app.Resolve<IBalanceModel>().GetBalance("token") == before + 5000, "the HUD balance", 10));
            Assert.Equal(before + 5000, app.App.Server.GetBalance(user, "token"));
            // The predicate is always false, so this simply runs the app for 3 seconds and its
            // result is ignored; the recheck that follows catches a second credit made as the
            // popup ends.
            app.App.RunUntil(() => false, "the popup's end", 3);
            Assert.Equal(before + 5000, app.Resolve<IBalanceModel>().GetBalance("token"));
        }
    }
}
