using System;
using Frame.Authentication;
using Raltero.Modules.Ads;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.WinnersRush
{
    public class WatchAndEarnTests
    {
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
            ads.ShowRewardVideoAd(Placement, "watchandearn", amount => credited = amount, error => throw new Exception(error), () => throw new Exception("closed without reward"));
            Assert.True(app.App.RunUntil(() => credited != null, "the reward", 15));

            Assert.Equal("5000", credited);
            Assert.Equal(before + 5000, app.App.Server.GetBalance(user, "token"));
            Assert.True(app.App.RunUntil(() => ads.IsAdAvailableForPlacementName(Placement), "the next ad", 10));
            Assert.Equal(before + 5000, app.App.Server.GetBalance(user, "token"));
        }
    }
}
