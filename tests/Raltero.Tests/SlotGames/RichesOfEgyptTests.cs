using System.Collections.Generic;
using System.Linq;
using Frame.Authentication;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Transitions;
using Raltero.Slots.GameStates;
using Raltero.Slots.RichesOfEgypt.Transitions;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    /// <summary>Riches of Egypt runs on its own game flow machine (GameStateMonoInstaller) with its transitions (intro, free-spins and hot-mode intros).</summary>
    public class RichesOfEgyptTests
    {
        /// <summary>The loading state plays the game's intro (splash, then intro): the game stays loading, taking no spin, until the intro has played.</summary>
        [Fact]
        public void Intro_plays_before_the_game_goes_idle()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "riches_of_egypt");
            string stateAtSplashEnd = null;
            var introPlayed = false;
            Transition<GameIntroSplashScreenFadeCompleteEvent>().OnStateExited += (a, s, l) => stateAtSplashEnd = GameLoad.State(game);
            Transition<GameIntroCompleteEvent>().OnStateEntered += (a, s, l) => introPlayed = true;

            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 10));
            Assert.Equal("LOADING", stateAtSplashEnd);
            Assert.True(introPlayed);
        }

        /// <summary>A trigger the server marks HotMode plays the hot-mode intro in place of the free-spins intro, then the free spins.</summary>
        [Fact]
        public void Hot_mode_trigger_plays_the_hot_mode_intro_before_the_free_spins()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "riches_of_egypt");
            var intros = Intros();

            GameLoad.SpinUntil(app, game, r => Trigger(r) && true.Equals(r.Value("HotMode")));
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "FREESPINS", "FREESPINS", 30));
            Assert.Equal(new[] { "HotModeIntro" }, intros);
        }

        /// <summary>Three scatters (S) award free spins: the scatters reveal the award, the free-spins intro plays, every free spin record of the session plays in FREESPINS without a new bet, then the game waits idle for the player.</summary>
        [Fact]
        public void Scatters_award_free_spins_played_from_the_session_without_a_bet()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "riches_of_egypt");
            string user = app.Resolve<IUserModel>().User.Id;
            var visited = new List<string>();
            game.Resolve<GameFlowFSM>().OnTransitioned(t => visited.Add(t.Destination.Name));
            var results = new List<SpinResultVO>();
            game.Resolve<SpinResultReceivedSignal>().Event += results.Add;
            var intros = Intros();

            var first = GameLoad.SpinUntil(app, game, r => Trigger(r) && !true.Equals(r.Value("HotMode")));
            long paid = app.App.Server.GetBalance(user, "token"); // the session's win is paid with the triggering spin
            intros.Clear();
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 60));
            Assert.Equal(new[] { "FreeSpinsIntro" }, intros);
            Assert.Contains("FREESPINS", visited);
            Assert.Equal(0, game.Resolve<ISpinService>().SpinRecordsLeft);
            Assert.Equal(11, results.Count - results.IndexOf(first)); // the trigger and its 10 free spins
            Assert.Equal(paid, app.App.Server.GetBalance(user, "token")); // no bet for the free spins
        }

        static bool Trigger(SpinResultVO result) => result.GameState == "BASEGAME" && result.NextGameState == "FREESPINS";

        static T Transition<T>() where T : MechanimAnimationEvent
            => Object.FindObjectOfType<GameTransitionsContainerView>().GetComponent<Animator>().GetBehaviour<T>();

        /// <summary>The free-spins and hot-mode intros played from now on, in order.</summary>
        static List<string> Intros()
        {
            var played = new List<string>();
            Transition<FreeSpinsIntroCompleteEvent>().OnStateEntered += (a, s, l) => played.Add("FreeSpinsIntro");
            Transition<HotModeIntroCompleteEvent>().OnStateEntered += (a, s, l) => played.Add("HotModeIntro");
            return played;
        }
    }
}
