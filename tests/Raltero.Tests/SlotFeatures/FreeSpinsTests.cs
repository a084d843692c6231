using Newtonsoft.Json.Linq;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService;
using Xunit;

namespace Raltero.Tests.SlotFeatures
{
    public class FreeSpinsTests
    {
        [Fact]
        public void Scatters_award_free_spins_that_are_played_from_the_session_without_a_bet_and_end_on_the_running_total()
        {
            using var g = new FeatureGame();
            var freeSpins = g.Container.Resolve<IFreeSpinsModel>();
            var spins = g.Container.Resolve<ISpinService>();
            for (int spin = 0; spin < 400 && !freeSpins.IsEnteringFreespins; spin++) g.Spin();
            Assert.True(freeSpins.IsEnteringFreespins, "no free spins in 400 spins");

            var session = spins.GetCurrentGameSession();
            long balance = g.Server.GetBalance(g.UserId, "token");
            int awarded = freeSpins.TotalFreeSpins;
            Assert.True(awarded > 0);
            Assert.Equal(awarded, spins.SpinRecordsLeft);
            for (int left = awarded - 1; left > 0; left--)
            {
                g.Spin();
                Assert.True(freeSpins.IsInFreespins);
                Assert.Equal(left, freeSpins.RemainingFreeSpins);
                Assert.False(freeSpins.IsRetriggeringFreespins);
            }
            g.Spin();
            Assert.True(freeSpins.IsExitingFreeSpins);
            Assert.Equal(0, freeSpins.RemainingFreeSpins);
            Assert.Equal(session.GameSessionWin, freeSpins.GetRunningTotalWin());
            Assert.Equal(balance, g.Server.GetBalance(g.UserId, "token")); // the free spins took no bet
        }

        [Fact]
        public void A_remaining_count_above_the_one_left_is_a_retrigger_that_adds_the_difference()
        {
            using var g = new FeatureGame();
            var freeSpins = g.Container.Resolve<IFreeSpinsModel>();
            JObject Values(int remaining, long total) => new JObject { ["freespins"] = 3, ["freespinsRemaining"] = remaining, ["runningTotalWin"] = total };
            g.SpinForced(FeatureGame.Session(
                FeatureGame.Result("BASEGAME", "FREESPINS", new JObject { ["freespins"] = 3, ["freespinsRemaining"] = 3, ["runningTotalWin"] = 0L, ["multiplier"] = 2 }),
                FeatureGame.Result("FREESPINS", "FREESPINS", Values(2, 0)),
                FeatureGame.Result("FREESPINS", "FREESPINS", Values(4, 50), ("CHERRY", 2, 50, false)),
                FeatureGame.Result("FREESPINS", "BASEGAME", Values(0, 50))));
            Assert.True(freeSpins.IsEnteringFreespins);
            Assert.Equal(2, freeSpins.FreeSpinsMultiplier);

            g.Spin();
            Assert.False(freeSpins.IsRetriggeringFreespins);
            g.Spin();
            Assert.True(freeSpins.IsRetriggeringFreespins);
            Assert.Equal(3, freeSpins.FreeSpinsAwarded);
            Assert.Equal(6, freeSpins.TotalFreeSpins);
            Assert.Equal(4, freeSpins.RemainingFreeSpins);
            g.Spin();
            Assert.True(freeSpins.IsExitingFreeSpins);
            Assert.Equal(50, freeSpins.GetRunningTotalWin());
        }
    }
}
