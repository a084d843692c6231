/*
 * Plays the free-spins feature through a feature-game harness, both with real server spins and
 * with forced sessions. The first test records what each line pays in the base game, then checks
 * the doubled pays, the remaining count, the running total and the untouched balance during free
 * spins. The second forces a scripted session to trace how a retrigger is worked out from the
 * remaining counts.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService;
using Xunit;

namespace Raltero.Tests.SlotFeatures
{
    public class FreeSpinsTests
    {
        [Fact]
        public void Scatters_award_multiplied_free_spins_that_retrigger_and_are_played_from_the_session_without_a_bet()
        {
            using var g = new FeatureGame();
            var freeSpins = g.Container.Resolve<IFreeSpinsModel>();
            var spins = g.Container.Resolve<ISpinService>();
            // Keyed by symbol and line length, so a free-spin line can be matched to the same
            // line's base pay.
            var basePays = new Dictionary<(string, int), long>(); // what a line pays in the base game
            // Each round spins the base game until free spins start, then plays them out, stopping
            // at the first round that retriggers.
            for (int round = 0; round < 12; round++)
            {
                // Up to 400 base spins per round to hit the scatters, and the latest pay for each
                // key wins.
                for (int spin = 0; spin < 400 && !freeSpins.IsEnteringFreespins; spin++)
                    foreach (var line in g.Spin().WinData.WinLines) basePays[(line.SymbolID, line.WinCoordinates.Length)] = line.WinValue;
                Assert.True(freeSpins.IsEnteringFreespins, "no free spins in 400 spins");
                Assert.Equal(2, freeSpins.FreeSpinsMultiplier);
                var session = spins.GetCurrentGameSession();
                long balance = g.Server.GetBalance(g.UserId, "token");
                int played = 0;
                bool retriggered = false;
                do
                {
                    foreach (var line in g.Spin().WinData.WinLines)
                        if (basePays.TryGetValue((line.SymbolID, line.WinCoordinates.Length), out long pay)) Assert.Equal(2 * pay, line.WinValue);
                    played++;
                    retriggered |= freeSpins.IsRetriggeringFreespins;
                    // Remaining equals total minus played, and the total grows on a retrigger, so
                    // this holds through retriggers too.
                    Assert.Equal(freeSpins.TotalFreeSpins - played, freeSpins.RemainingFreeSpins);
                } while (!freeSpins.IsExitingFreeSpins);
                // Exiting leaves no spin records in the session.
                Assert.Equal(0, spins.SpinRecordsLeft);
                Assert.Equal(session.GameSessionWin, freeSpins.GetRunningTotalWin());
                // The token balance is the same as at the start of the round, because the free
                // spins took no bet.
                Assert.Equal(balance, g.Server.GetBalance(g.UserId, "token")); // the free spins took no bet
                // A retriggered round proves the whole feature, so later rounds are not needed.
                if (retriggered) return;
            }
            Assert.Fail("no retrigger in 12 free-spin rounds");
        }

        [Fact]
        public void A_remaining_count_above_the_one_left_is_a_retrigger_that_adds_the_difference()
        {
            using var g = new FeatureGame();
            var freeSpins = g.Container.Resolve<IFreeSpinsModel>();
            // The result values of one free spin: 3 spins awarded, the remaining count, and the
            // running win so far.
            JObject Values(int remaining, long total) => new JObject { ["freespins"] = 3, ["freespinsRemaining"] = remaining, ["runningTotalWin"] = total };
            // Trace: entry with 3 remaining; one spin leaves 2 as expected; the next reports 4
            // where 1 was due, a retrigger of 3; the last reports 0 and goes back to the base
            // game.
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
            // The total grows from 3 by the 3 awarded to 6.
            Assert.Equal(6, freeSpins.TotalFreeSpins);
            Assert.Equal(4, freeSpins.RemainingFreeSpins);
            g.Spin();
            Assert.True(freeSpins.IsExitingFreeSpins);
            // The running total is taken from the last result, 50, which came from the single
            // CHERRY win.
            Assert.Equal(50, freeSpins.GetRunningTotalWin());
        }
    }
}
