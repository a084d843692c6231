using System;
using Raltero.Modules.HourlyBonus;
using Raltero.Tests.Lobby;
using Xunit;

namespace Raltero.Tests.Bonus
{
    public class HourlyBonusTests : IDisposable
    {
        readonly LobbyScene _scene = new LobbyScene();
        readonly string _userId;

        public HourlyBonusTests()
        {
            _userId = _scene.LoginAsGuest();
        }

        public void Dispose() => _scene.Dispose();

        [Fact]
        public void Claiming_the_hourly_bonus_credits_the_balance_sets_the_next_time_and_a_second_claim_is_refused()
        {
            var service = _scene.Container.Resolve<IHourlyBonusService>();
            var model = _scene.Container.Resolve<IHourlyBonusDataModel>();
            var before = _scene.Server.GetBalance(_userId, "token");

            var fetched = false;
            service.GetBonusStatus(true, () => fetched = true);
            _scene.RunUntil(() => fetched);
            Assert.True(model.Ready);

            var claimed = false;
            service.ClaimBonus(() => claimed = true, () => throw new Exception("claim failed"));
            _scene.RunUntil(() => claimed);
            Assert.True(model.Ready);
            Assert.True(model.AwardedBonus > 0);
            Assert.Equal(before + model.AwardedBonus, _scene.Server.GetBalance(_userId, "token"));
            Assert.InRange((model.NextBonusTime - model.CurrentTime).TotalMinutes, 59, 60.01);

            claimed = false;
            service.ClaimBonus(() => claimed = true, () => throw new Exception("claim failed"));
            _scene.RunUntil(() => claimed);
            Assert.False(model.Ready);
            Assert.Equal(before + 2500, _scene.Server.GetBalance(_userId, "token"));
        }
    }
}
