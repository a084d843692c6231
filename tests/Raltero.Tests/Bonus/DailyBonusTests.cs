using System;
using Raltero.Modules.DailyBonus;
using Raltero.Tests.Lobby;
using Xunit;

namespace Raltero.Tests.Bonus
{
    public class DailyBonusTests : IDisposable
    {
        readonly LobbyScene _scene = new LobbyScene();

        public void Dispose() => _scene.Dispose();

        [Fact]
        public void The_daily_bonus_pays_the_first_streak_day_once_and_is_not_ready_again_the_same_day()
        {
            var userId = _scene.LoginAsGuest();
            var service = _scene.Container.Resolve<IDailyBonusService>();
            var before = _scene.Server.GetBalance(userId, "token");

            var configured = false;
            service.GetDailyBonusConfig(() => configured = true, () => throw new Exception("config failed"));
            _scene.RunUntil(() => configured);
            Assert.Equal(new[] { 1, 1.5, 2, 2.5, 3 }, service.DailyBonusConfig.DailyMultipliers);

            var fetched = false;
            service.FetchDailyBonus(() => fetched = true, () => throw new Exception("fetch failed"));
            _scene.RunUntil(() => fetched);
            Assert.True(service.DailyBonus.Ready);
            Assert.Equal(1, service.DailyBonus.Streak);
            Assert.Equal(service.DailyBonus.BonusWon, service.DailyBonus.AwardedBonus);
            Assert.Equal(before + service.DailyBonus.AwardedBonus, _scene.Server.GetBalance(userId, "token"));

            fetched = false;
            service.FetchDailyBonus(() => fetched = true, () => throw new Exception("fetch failed"));
            _scene.RunUntil(() => fetched);
            Assert.False(service.DailyBonus.Ready);
            Assert.Equal(0, service.DailyBonus.AwardedBonus);
            Assert.Equal(before + 10000, _scene.Server.GetBalance(userId, "token"));
        }
    }
}
