/*
 * Tests the slot features a spin drives: anticipation conditions, the anticipation effect, the
 * jackpot-spin condition, the progressive jackpot, symbol animation waits and token fairy awards.
 * Each test builds its own FeatureGame and disposes of it at the end. The FeatureGame either spins
 * on random server draws, checking a condition against the grid it drew, or forces a result built
 * with Session and Result. The random-draw tests cap their spin loops and fail if the case they
 * need never came up.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Raltero.Slots.GameFeatures.Anticipation;
using Raltero.Slots.GameFeatures.Anticipation.Conditions;
using Raltero.Slots.GameFeatures.Anticipation.Tasks;
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Services.ProgressiveJackpot;
using Raltero.Slots.ProgressiveJackpot;
using Raltero.Slots.Reels.Tasks;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles.Factories;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotFeatures
{
    public class SpinFeatureTests
    {
        [Fact]
        public void Anticipation_is_met_when_the_drawn_grid_holds_the_scatter_on_every_trigger_reel()
        {
            using var g = new FeatureGame(null, null, (typeof(AnticipationMonoInstaller), JObject.Parse(
                "{ 'anticipationConfigurations': [ { 'symbol': 'STAR', 'reelIndexesTriggeringAnticipation': [0, 1] } ] }")));
            var condition = g.Container.Resolve<HasFreespinsOnReelsCondition>();
            bool seenMet = false, seenUnmet = false;
            // The loop stops early once both a met and an unmet draw have been checked, so most
            // runs take far fewer than 200 spins.
            for (int spin = 0; spin < 200 && !(seenMet && seenUnmet); spin++)
            {
                var grid = g.Spin().ReelGridSymbols;
                // The condition must hold only when STAR is on both configured reels 0 and 1, e.g.
                // STAR on reel 0 alone gives false.
                bool expected = grid[0].Contains("STAR") && grid[1].Contains("STAR");
                Assert.Equal(expected, condition.isMet());
                seenMet |= expected;
                seenUnmet |= !expected;
            }
            Assert.True(seenMet && seenUnmet, "200 spins never drew both cases");
        }

        [Fact]
        public void Any_reel_anticipation_is_met_when_the_scatter_lands_on_just_one_trigger_reel()
        {
            using var g = new FeatureGame(null, null, (typeof(AnticipationMonoInstaller), JObject.Parse(
                "{ 'anticipationConfigurations': [ { 'symbol': 'STAR', 'reelIndexesTriggeringAnticipation': [0, 1] } ] }")));
            // The condition is built by the container with Instantiate, not resolved, while using
            // the same anticipation configuration.
            var condition = g.Container.Instantiate<HasAnyFreespinsOnReelsCondition>();
            bool seenOne = false;
            for (int spin = 0; spin < 200 && !seenOne; spin++)
            {
                var grid = g.Spin().ReelGridSymbols;
                Assert.Equal(grid[0].Contains("STAR") || grid[1].Contains("STAR"), condition.isMet());
                // Assigned rather than accumulated, but the loop exits as soon as it is true: STAR
                // on reel 0 and not reel 1 makes it true.
                seenOne = grid[0].Contains("STAR") != grid[1].Contains("STAR");
            }
            Assert.True(seenOne, "200 spins never drew the scatter on just one trigger reel");
        }

        [Fact]
        public void The_configurable_anticipation_plays_its_loop_clip_when_the_trigger_reel_stops()
        {
            using var g = new FeatureGame(null, null, (typeof(AnticipationMonoInstaller), new JObject()));
            var loop = AudioClip.Create("AnticipationLoop", 44100, 1, 44100, false);
            g.Container.Resolve<IAudioClipModel>().RegisterAudioClip(AnticipationSFX.AnticipationLoop, loop);
            var prefab = new GameObject("anticipation"); // the effect's prefab: its view, animator and moved object
            var view = prefab.AddComponent<AnticipationOnReelView>();
            // The view's animator and moved object are non-public instance fields, so they are set
            // through reflection; the moved object is the prefab itself.
            var serialized = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            typeof(AnticipationOnReelView).GetField("animator", serialized).SetValue(view, prefab.AddComponent<Animator>());
            typeof(AnticipationOnReelView).GetField("anticipationObject", serialized).SetValue(view, prefab);
            g.Container.Resolve<AnticipationConfigVO>().anticipationPrefab = prefab;

            // The task is executed only once the machine is IDLE, so it is in place before the
            // spin it should react to.
            g.RunUntil(() => g.Container.Resolve<GameFlowFSMWithoutEnum>().State.Name == "IDLE", "IDLE");
            g.Container.Instantiate<ShowAnticipationTask>(new object[] { 0, ReelEvent.STOP, 2, ReelEvent.STOP }).Execute();
            g.Container.Resolve<ISpinButtonExecutor>().RequestSpin();
            // The prefab's own view is excluded, so this waits for a view spawned from the prefab
            // during the spin.
            g.RunUntil(() => Object.FindObjectsOfType<AnticipationOnReelView>().Any(v => v != view), "the anticipation view");

            Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip == loop);
        }

        [Fact]
        public void A_jackpot_win_line_makes_the_spin_a_jackpot_spin_and_the_next_plain_win_does_not()
        {
            using var g = new FeatureGame();
            var jackpot = g.Container.Instantiate<IsSpinResultJackpotCondition>();
            // With no result yet the condition is false.
            Assert.False(jackpot.isMet()); // no spin yet

            g.SpinForced(FeatureGame.Session(FeatureGame.Result("BASEGAME", "BASEGAME", null, ("CHERRY", 2, 50, false), ("SEVEN", 3, 1000, true))));
            Assert.True(jackpot.isMet());
            // Only the first forced result had a line whose last tuple value is true; the
            // condition follows the latest result, not any earlier one.
            g.SpinForced(FeatureGame.Session(FeatureGame.Result("BASEGAME", "BASEGAME", null, ("SEVEN", 3, 1000, false))));
            Assert.False(jackpot.isMet());
        }

        [Fact]
        public void A_line_of_the_jackpot_symbols_claims_the_pot_which_replaces_the_line_win_and_is_paid()
        {
            // Appends InitializeProgressiveJackpot to the entry tasks of the first state of the
            // generic state module's configuration, so the pot is set up when the game starts.
            using var g = new FeatureGame(c => ((JArray)c["configs"].First(x => (string)x["type"] == "Raltero.Slots.GameStates.GenericGameStateModuleInstaller")
                ["fields"]["SerializableStateMachine"]["States"][0]["onEntrySequence"]["tasks"]).Add(new JObject { ["Id"] = "InitializeProgressiveJackpot" }));
            var jackpots = g.App.Resolve<IProgressiveJackpotService>();
            // Spinning before the pot is configured for this game could never produce a win
            // signal.
            g.RunUntil(() => jackpots.IsJackpotAvailable(FeatureGame.GameId), "jackpot configuration");
            var wins = new System.Collections.Generic.List<ProgressiveJackpotWinSignal>();
            g.App.Resolve<Zenject.SignalBus>().Subscribe<ProgressiveJackpotWinSignal>(wins.Add);
            var spins = g.Container.Resolve<Raltero.Slots.Services.SpinService.ISpinService>();
            for (int spin = 0; spin < 300 && wins.Count == 0; spin++)
            {
                // Read before the spin so the spin's own debit and credit can be checked below.
                long balance = g.Server.GetBalance(g.UserId, "token");
                var result = g.Spin();
                // Only the spin that raised a jackpot signal is checked; the loop then ends
                // because wins is no longer empty.
                if (wins.Count == 0) continue;
                // Exactly one three-cell SEVEN line must exist, and its value must be the pot, not
                // a regular line pay.
                var line = result.WinData.WinLines.Single(l => l.SymbolID == "SEVEN" && l.WinCoordinates.Length == 3);
                Assert.Equal(wins[0].JackpotAmountWin, line.WinValue);
                Assert.True(wins[0].JackpotAmountWin >= 50000);
                Assert.Equal(result.WinData.TotalWin, spins.GetCurrentGameSession().GameSessionWin);
                // With a bet of 100, a balance of 10000 and a total win of 60000, the server
                // balance must be 69900.
                Assert.Equal(balance - 100 + result.WinData.TotalWin, g.Server.GetBalance(g.UserId, "token")); // the pot paid once, in place of the line
            }
            Assert.Single(wins);
        }

        [Fact]
        public void Waiting_for_a_symbols_animation_on_a_reel_that_does_not_show_the_symbol_ends_at_once()
        {
            using var g = new FeatureGame();
            // The forced result has no win lines, and the reels are stopped on it before the task
            // runs.
            g.StopReelsOn(g.SpinForced(FeatureGame.Session(FeatureGame.Result("BASEGAME", "BASEGAME"))));
            var task = g.Container.Instantiate<ShowAnimationForSymbolOnReelTask>(new object[] { 0, "SEVEN", TileAnimation.WIN, false });
            bool done = false;
            task.Completed += _ => done = true;

            task.Execute();
            // Completed must already have fired inside Execute, with no frames run, because reel 0
            // does not show SEVEN.
            Assert.True(done);
        }

        [Fact]
        public void A_token_fairy_multiplier_award_leaves_the_win_before_the_multiplier_and_a_token_award_leaves_it_whole()
        {
            using var g = new FeatureGame();
            // Wraps a token fairy payload under the result's "mtf" game-specific key.
            JObject Mtf(JObject mtf) => new JObject { ["mtf"] = mtf };
            var multiplied = g.SpinForced(FeatureGame.Session(FeatureGame.Result("BASEGAME", "BASEGAME",
                Mtf(new JObject { ["award"] = "MULTIPLIER", ["multiplier"] = 3 }), ("BAR", 3, 300, false))));
            // With multiplier 3 the lines sum to 300 and the total is 300 / 3 = 100.
            Assert.Equal(100, multiplied.WinData.TotalWin);
            Assert.Equal(300, multiplied.WinData.WinLines.Sum(l => l.WinValue));

            var tokens = g.SpinForced(FeatureGame.Session(FeatureGame.Result("BASEGAME", "BASEGAME",
                Mtf(new JObject { ["award"] = "TOKEN", ["token"] = new JArray(500) }), ("BAR", 3, 300, false))));
            // A token award leaves the total equal to the 300 the lines pay.
            Assert.Equal(300, tokens.WinData.TotalWin);
            Assert.True(g.Container.Resolve<ISpinDataProvider>().HasGameSpecificValue("mtf"));
        }
    }
}
