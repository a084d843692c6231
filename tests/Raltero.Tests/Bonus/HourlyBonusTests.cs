using System;
using Frame.AssetLoading;
using Frame.ScreenManagement;
using Raltero.Modules.HourlyBonus;
using Raltero.Modules.Messaging.LocalNotifications;
using Xunit;

namespace Raltero.Tests.Bonus
{
    public class HourlyBonusTests : IDisposable
    {
        readonly BonusScene _scene = new BonusScene();
        readonly string _userId;

        public HourlyBonusTests()
        {
            _scene.Add<ScreenManagementMonoInstaller>();
            _scene.Add<AssetLoadingMonoInstaller>();
            _scene.Add<LocalNotificationInstaller>();
            _scene.Add<HourlyBonusInstaller>();
            _userId = _scene.RunAndLogIn();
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
            BonusScene.RunUntil(() => fetched);
            Assert.True(model.Ready);

            var claimed = false;
            service.ClaimBonus(() => claimed = true, () => throw new Exception("claim failed"));
            BonusScene.RunUntil(() => claimed);
            Assert.True(model.Ready);
            Assert.True(model.AwardedBonus > 0);
            Assert.Equal(before + model.AwardedBonus, _scene.Server.GetBalance(_userId, "token"));
            Assert.InRange((model.NextBonusTime - model.CurrentTime).TotalMinutes, 59, 60.01);

            claimed = false;
            service.ClaimBonus(() => claimed = true, () => throw new Exception("claim failed"));
            BonusScene.RunUntil(() => claimed);
            Assert.False(model.Ready);
            Assert.Equal(before + 2500, _scene.Server.GetBalance(_userId, "token"));
        }
    }
}
