/*
 * Checks that the Winners Rush screen builds its ranking from the player's own contributions. Two
 * contributions are sent through the service, and then a stub view is registered with the
 * presenter. The test inspects the data the presenter pushes into that stub.
 */
using System.Collections.Generic;
using System.Linq;
using Frame.Authentication;
using Frame.ScreenManagement;
using Raltero.Modules.WinnersRush;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.WinnersRush
{
    public class WinnersRushTests
    {
        /// <summary>
        /// Keeps only the users, rewards and tier the presenter sends and ignores every other call;
        /// Users stays null until the first update, which serves as the ready signal.
        /// </summary>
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
            using var app = AppHarness.Boot();
            var user = app.Resolve<IUserModel>().User.Id;
            var rush = app.Resolve<IWinnersRushService>();
            int contributed = 0;
            // Each callback counts one finished contribution, and both must finish before the view
            // is registered so the ranks include both.
            rush.Contribute(300, () => contributed++);
            rush.Contribute(400, () => contributed++);
            Assert.True(app.App.RunUntil(() => contributed == 2, "both contributions", 10));

            var view = new RanksView();
            app.Resolve<Presenter<IWinnersRushView>>().RegisterView(view);
            Assert.True(app.App.RunUntil(() => view.Users != null, "the ranks", 10));

            var self = Assert.Single(view.Users);
            // A single entry at position 1 with a score of 700, which is 300 + 400, shows the two
            // contributions are added together.
            Assert.Equal((1, 700L, user), (self.Position, self.Score, self.UserId));
            Assert.Equal(ViewState.Ranking, view.State);
            Assert.Equal(TrophyTier.Bronze, view.Tier);
            // The reward brackets start at ranks 1, 2 and 4.
            Assert.Equal(new[] { 1, 2, 4 }, view.Rewards.Select(r => r.RankFrom));
        }
    }
}
