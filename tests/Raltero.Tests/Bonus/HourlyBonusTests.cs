/*
 * Checks the hourly bonus. While ready, a claim credits the awarded amount on the server and moves
 * the next bonus time about an hour ahead. A second claim is still answered through the success
 * callback but leaves the model not ready and pays nothing.
 */
using System;
using Frame.Authentication;
using Raltero.Modules.HourlyBonus;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.Bonus
{
    public class HourlyBonusTests
    {
        [Fact]
        public void Claiming_the_hourly_bonus_credits_the_balance_sets_the_next_time_and_a_second_claim_is_refused()
        {
            using var app = AppHarness.Boot();
            var service = app.Resolve<IHourlyBonusService>();
            var model = app.Resolve<IHourlyBonusDataModel>();
            var userId = app.Resolve<IUserModel>().User.Id;
            var before = app.App.Server.GetBalance(userId, "token");
            Assert.True(model.Ready);

            var claimed = false;
            service.ClaimBonus(() => claimed = true, () => throw new Exception("claim failed"));
            Assert.True(app.App.RunUntil(() => claimed, "hourly bonus claimed"));
            Assert.True(model.AwardedBonus > 0);
            Assert.Equal(before + model.AwardedBonus, app.App.Server.GetBalance(userId, "token"));
            // The next bonus must fall between 59 and 60.01 minutes after CurrentTime, which
            // allows for a little time passing during the claim.
            Assert.InRange((model.NextBonusTime - model.CurrentTime).TotalMinutes, 59, 60.01);

            claimed = false;
            service.ClaimBonus(() => claimed = true, () => throw new Exception("claim failed"));
            Assert.True(app.App.RunUntil(() => claimed, "second hourly claim answered"));
            Assert.False(model.Ready);
            // 2500 is the first award. Since the refused claim also ends in the success callback,
            // only Ready and the unchanged balance show the refusal.
            Assert.Equal(before + 2500, app.App.Server.GetBalance(userId, "token"));
        }
    }
}
