using System;
using System.Collections.Generic;
using System.Linq;
using Frame.Networking;
using Frame.ScreenManagement;
using Raltero.Modules.WinnersRush;
using Raltero.Tests.Lobby;
using Xunit;

namespace Raltero.Tests.WinnersRush
{
    public class WinnersRushTests : IDisposable
    {
        readonly LobbyScene _app = new LobbyScene(
            LobbyScene.With<SeamMonoInstaller>(new { userFeatureConfigs = new[] { "winnersRush.isEnabled" } }),
            LobbyScene.With<WinnersRushInstaller>(new
            {
                _featureConfigKey = "winnersRush.isEnabled",
                _winnersRushInstallerConfig = new { UpdateRateInMs = 60000, UnlockLevel = 0, ImageFolderName = "winnersrush", FirstWinnersRushIdKey = "wr.first", TierKey = "wr.tier", TierPlusKey = "wr.tierPlus" }
            }));

        public WinnersRushTests() => _app.Server.Settings.FeatureConfig["winnersRush.isEnabled"] = true;

        public void Dispose() => _app.Dispose();

        sealed class RanksView : IWinnersRushView
        {
            public List<RankedUserDataModel> Users;
            public List<RewardInfoDataModel> Rewards;
            public TrophyTier Tier;
            public void UpdateUsersInfo(List<RankedUserDataModel> users) => Users = users;
            public void UpdateRewardsInfo(List<RewardInfoDataModel> rewards) => Rewards = rewards;
            public void UpdateResultsInfo(List<IResultDataModel> results, bool showIcon) { }
            public void SetTier(TrophyTier tier, bool plus) => Tier = tier;
            public void SetRewardPool(long newValue) { }
            public void SetCountdown(long msLeft) { }
            public ViewState State { get; set; }
            public void HideNotificationIcons() { }
        }

        [Fact]
        public void The_rush_screen_shows_the_ranks_made_of_the_players_contributions()
        {
            var user = _app.LoginAsGuest();
            var rush = _app.Resolve<IWinnersRushService>();
            int contributed = 0;
            rush.Contribute(300, () => contributed++);
            rush.Contribute(400, () => contributed++);
            _app.RunUntil(() => contributed == 2, "both contributions");

            var view = new RanksView();
            _app.Resolve<Presenter<IWinnersRushView>>().RegisterView(view);
            _app.RunUntil(() => view.Users != null, "the ranks");

            var self = Assert.Single(view.Users);
            Assert.Equal((1, 700L, user), (self.Position, self.Score, self.UserId));
            Assert.Equal(ViewState.Ranking, view.State);
            Assert.Equal(TrophyTier.Bronze, view.Tier);
            Assert.Equal(new[] { 1, 2, 4 }, view.Rewards.Select(r => r.RankFrom));
        }
    }
}
