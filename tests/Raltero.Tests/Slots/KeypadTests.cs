using System.Collections.Generic;
using Raltero.Modules.Analytics;
using Raltero.Slots.GameStates;
using Raltero.Slots.Keypad.BaseGame.AutoPlay;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Slots.Keypad.BaseGame.StopButton;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;
using Zenject;

namespace Raltero.Tests.Slots
{
    /// <summary>The game's own keypad paths from the app at DASHBOARD: not enough coins, stop, autoplay.</summary>
    public class KeypadTests
    {
        const string GameId = "stars_and_sevens";

        static DiContainer LoadGame(AppHarness app)
        {
            app.Resolve<Raltero.Modules.Games.IGameActivationService>().LoadGame(GameId);
            Assert.True(app.App.RunUntil(() => app.App.State == "GAME", "GAME", 30));
            var game = Object.FindObjectOfType<GameObjectContext>().Container;
            Assert.True(app.App.RunUntil(() => State(game) == "IDLE", "IDLE", 10));
            return game;
        }

        static string State(DiContainer game) => game.Resolve<GameFlowFSMWithoutEnum>().State.Name;

        [Fact]
        public void A_spin_above_the_balance_goes_through_not_enough_coins_to_the_out_of_tokens_shop()
        {
            using var app = AppHarness.Boot(timeLimit: 0);
            app.App.Server.Settings.StartingBalances["token"] = 1; // the guest is made with a balance below any bet
            Assert.True(app.App.RunUntil(() => app.App.State == "DASHBOARD", "DASHBOARD", 60));
            var game = LoadGame(app);
            var shops = new List<ShopTriggeredSignal>();
            app.Resolve<SignalBus>().Subscribe<ShopTriggeredSignal>(shops.Add);
            var states = new List<string>();
            game.Resolve<GameFlowFSMWithoutEnum>().OnTransitioned(t => states.Add(t.Destination.Name));
            var received = 0;
            game.Resolve<SpinResultReceivedSignal>().Event += _ => received++;

            game.Resolve<ISpinButtonExecutor>().RequestSpin();
            Assert.True(app.App.RunUntil(() => shops.Count > 0, "out of tokens shop", 10));

            Assert.Equal("out_of_tokens", shops[0].Trigger);
            Assert.Equal(new[] { "NOT_ENOUGH_COINS", "IDLE" }, states);
            Assert.Equal(0, received);
        }

        [Fact]
        public void The_stop_button_stops_the_reels_early()
        {
            using var app = AppHarness.Boot();
            var game = LoadGame(app);
            var reels = game.Resolve<ISpinScheduler>();
            var received = new List<SpinResultVO>();
            game.Resolve<SpinResultReceivedSignal>().Event += received.Add;

            int FramesToStop(bool quickStop)
            {
                Assert.True(app.App.RunUntil(() => State(game) == "IDLE", "IDLE", 10));
                received.Clear();
                game.Resolve<ISpinButtonExecutor>().RequestSpin();
                Assert.True(app.App.RunUntil(() => received.Count > 0 && reels.IsSpinning(), "spin result", 10));
                if (quickStop) game.Resolve<IStopSpinButtonPM>().RequestStopSpin();
                var frames = 0;
                Assert.True(app.App.RunUntil(() => { frames++; return !reels.IsSpinning(); }, "reels stopped", 10));
                return frames;
            }

            var normal = FramesToStop(false);
            var quick = FramesToStop(true);
            Assert.True(reels.WasQuickStopRequested());
            Assert.True(quick < normal, $"quick stop took {quick} frames, a normal stop {normal}");
        }

        [Fact]
        public void Autoplay_spins_on_its_own_until_cancelled()
        {
            using var app = AppHarness.Boot();
            var game = LoadGame(app);
            var received = 0;
            game.Resolve<SpinResultReceivedSignal>().Event += _ => received++;
            var autoplay = game.Resolve<IAutoSpinButtonPM>();

            autoplay.RequestStartAutoSpins(50);
            Assert.True(app.App.RunUntil(() => received >= 3, "three auto spins", 30));
            autoplay.RequestCancelAutoPlay();
            Assert.True(app.App.RunUntil(() => State(game) == "IDLE", "IDLE", 10));
            var afterCancel = received;
            app.App.RunUntil(() => false, "nothing more", 3);

            Assert.Equal(afterCancel, received);
            Assert.Equal("IDLE", State(game));
        }
    }
}
