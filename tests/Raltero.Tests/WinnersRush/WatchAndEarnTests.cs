using System;
using Frame.Networking;
using Raltero.Modules.Ads;
using Raltero.Modules.WatchAndEarn;
using Raltero.Tests.Lobby;
using Xunit;

namespace Raltero.Tests.WinnersRush
{
    public class WatchAndEarnTests : IDisposable
    {
        const string Placement = "Bonus_Theater_Seam";
        readonly LobbyScene _app = new LobbyScene(
            LobbyScene.With<SeamMonoInstaller>(new { userFeatureConfigs = new[] { "ads.isEnabled", "ads.rewardVideo", "ads.rewardVideo.watchEarn" } }));

        public WatchAndEarnTests() => _app.Server.Settings.FeatureConfig["ads.isEnabled"] = true;

        public void Dispose() => _app.Dispose();

        /// <summary>The start's task fetches the ads config and starts the ads SDK; the placement gets its reward id.</summary>
        IAdsRewardedVideoService StartAds()
        {
            _app.Container.Instantiate<FetchAdsConfigTask>().Execute();
            var ads = _app.Resolve<IAdsRewardedVideoService>();
            _app.RunUntil(() => ads.IsAdAvailableForPlacementName(Placement), "an ad for the placement");
            return ads;
        }

        [Fact]
        public void Watching_a_rewarded_video_to_the_end_credits_its_reward_once()
        {
            var user = _app.LoginAsGuest();
            var ads = StartAds();
            long before = _app.Server.GetBalance(user, "token");

            string credited = null;
            ads.ShowRewardVideoAd(Placement, "watchandearn", amount => credited = amount, error => throw new Exception(error), () => throw new Exception("closed without reward"));
            _app.RunUntil(() => credited != null, "the reward");

            Assert.Equal("5000", credited);
            Assert.Equal(before + 5000, _app.Server.GetBalance(user, "token"));
            _app.RunUntil(() => ads.IsAdAvailableForPlacementName(Placement), "an ad for the placement");
            Assert.Equal(before + 5000, _app.Server.GetBalance(user, "token"));
        }
    }
}
