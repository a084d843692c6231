using System.Linq;
using Newtonsoft.Json.Linq;
using Raltero.Slots.GameFeatures.Anticipation;
using Raltero.Slots.GameFeatures.Anticipation.Conditions;
using Raltero.Slots.ProgressiveJackpot;
using Raltero.Slots.Services.Providers;
using Xunit;

namespace Raltero.Tests.SlotFeatures
{
    public class SpinFeatureTests
    {
        [Fact]
        public void Anticipation_is_met_when_the_drawn_grid_holds_the_scatter_on_every_trigger_reel()
        {
            using var g = new FeatureGame(null, (typeof(AnticipationMonoInstaller), JObject.Parse(
                "{ 'anticipationConfigurations': [ { 'symbol': 'STAR', 'reelIndexesTriggeringAnticipation': [0, 1] } ] }")));
            var condition = g.Container.Resolve<HasFreespinsOnReelsCondition>();
            bool seenMet = false, seenUnmet = false;
            for (int spin = 0; spin < 200 && !(seenMet && seenUnmet); spin++)
            {
                var grid = g.Spin().ReelGridSymbols;
                bool expected = grid[0].Contains("STAR") && grid[1].Contains("STAR");
                Assert.Equal(expected, condition.isMet());
                seenMet |= expected;
                seenUnmet |= !expected;
            }
            Assert.True(seenMet && seenUnmet, "200 spins never drew both cases");
        }

        [Fact]
        public void A_jackpot_win_line_makes_the_spin_a_jackpot_spin_and_the_next_plain_win_does_not()
        {
            using var g = new FeatureGame();
            var jackpot = g.Container.Instantiate<IsSpinResultJackpotCondition>();
            Assert.False(jackpot.isMet()); // no spin yet

            g.SpinForced(FeatureGame.Session(FeatureGame.Result("BASEGAME", "BASEGAME", null, ("CHERRY", 2, 50, false), ("SEVEN", 3, 1000, true))));
            Assert.True(jackpot.isMet());
            g.SpinForced(FeatureGame.Session(FeatureGame.Result("BASEGAME", "BASEGAME", null, ("SEVEN", 3, 1000, false))));
            Assert.False(jackpot.isMet());
        }

        [Fact]
        public void A_token_fairy_multiplier_award_leaves_the_win_before_the_multiplier_and_a_token_award_leaves_it_whole()
        {
            using var g = new FeatureGame();
            JObject Mtf(JObject mtf) => new JObject { ["mtf"] = mtf };
            var multiplied = g.SpinForced(FeatureGame.Session(FeatureGame.Result("BASEGAME", "BASEGAME",
                Mtf(new JObject { ["award"] = "MULTIPLIER", ["multiplier"] = 3 }), ("BAR", 3, 300, false))));
            Assert.Equal(100, multiplied.WinData.TotalWin);
            Assert.Equal(300, multiplied.WinData.WinLines.Sum(l => l.WinValue));

            var tokens = g.SpinForced(FeatureGame.Session(FeatureGame.Result("BASEGAME", "BASEGAME",
                Mtf(new JObject { ["award"] = "TOKEN", ["token"] = new JArray(500) }), ("BAR", 3, 300, false))));
            Assert.Equal(300, tokens.WinData.TotalWin);
            Assert.True(g.Container.Resolve<ISpinDataProvider>().HasGameSpecificValue("mtf"));
        }
    }
}
