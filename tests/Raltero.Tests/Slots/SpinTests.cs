/*
 * Checks a stars_and_sevens spin end to end against the in-process server, and checks that leaving
 * the game unloads it. LoadGame loads the game from DASHBOARD and hands back the game container.
 * Each test then resolves game services from that container and app services from the harness.
 * Balances are read straight from the server. They are compared with a running sum built from each
 * spin's session win and bet.
 */
using System.Collections.Generic;
using Frame.Authentication;
using Frame.Orchestration;
using Raltero.Modules.Audio;
using Raltero.Modules.Games;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates;
using Raltero.Slots.Keypad.BaseGame.BetPerLine;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Tests.App;
using Raltero.WelveTro;
using UnityEngine;
using Xunit;
using Zenject;

namespace Raltero.Tests.Slots
{
    public class SpinTests
    {
        const string GameId = "stars_and_sevens";

        /// <summary>From the app at DASHBOARD, loads the game through the app's activation service; returns the game instance's container.</summary>
        static DiContainer LoadGame(AppHarness app)
        {
            app.Resolve<IGameActivationService>().LoadGame(GameId);
            Assert.True(app.App.RunUntil(() => app.App.State == "GAME", "GAME", 30));
            // Returns as soon as the app is in GAME, without waiting for the game's IDLE; the spin
            // test waits for IDLE before each press.
            return Object.FindObjectOfType<GameObjectContext>().Container;
        }

        [Fact]
        public void A_spin_at_the_bet_raised_on_the_keypad_goes_to_the_server_and_back_through_the_parser_the_reels_stopping_on_its_grid_taking_the_bet_and_crediting_the_win()
        {
            using var app = AppHarness.Boot();
            var game = LoadGame(app);
            var userId = app.Resolve<IUserModel>().User.Id;
            var spins = game.Resolve<ISpinService>();
            var received = new List<SpinResultVO>();
            game.Resolve<SpinResultReceivedSignal>().Event += received.Add;
            long firstBet = game.Resolve<IBetModel>().CurrentTotalBet;
            // Raises the bet through the keypad's bet-per-line presenter, so the spins below use a
            // bet above the first one.
            game.Resolve<IBetSizePerLinePM>().IncreaseBetSize();
            Assert.True(game.Resolve<IBetModel>().CurrentTotalBet > firstBet);

            long balance = app.App.Server.GetBalance(userId, "token");
            long won = 0;
            // Spins at least three times and stops once something has been won, but never more
            // than 12 times. A first win on spin 2 still runs spin 3; no win at all runs all 12.
            for (int spin = 1; spin <= 12 && (won == 0 || spin <= 3); spin++)
            {
                Assert.True(app.App.RunUntil(() => game.Resolve<GameFlowFSMWithoutEnum>().State.Name == "IDLE", "IDLE", 10)); // spin pressed once the game is idle again
                // Clearing before each press leaves received[0] as the result of the latest spin.
                received.Clear();
                long bet = game.Resolve<IBetModel>().CurrentTotalBet;
                game.Resolve<ISpinButtonExecutor>().RequestSpin();
                Assert.True(app.App.RunUntil(() => received.Count > 0, "spin result", 10));

                GameSessionVO session = spins.GetCurrentGameSession();
                Assert.Equal(GameId, session.GameId);
                Assert.Equal(3, received[0].ReelStops.Length);
                // Each spin moves the balance by its win minus its bet, so a 200 bet that wins 500
                // adds 300.
                balance += session.GameSessionWin - bet;
                won += session.GameSessionWin;
                Assert.Equal(balance, app.App.Server.GetBalance(userId, "token"));
            }
            Assert.True(won > 0, "no win in a dozen spins");
            Assert.True(app.App.RunUntil(() => game.Resolve<GameFlowFSMWithoutEnum>().State.Name == "IDLE", "IDLE", 10));
            var tiles = game.Resolve<IVisibleStoppedTilesModel>();
            // The grid is three reels by three rows, and each reel is looked up by (reel, row)
            // coordinates for rows 0 to 2.
            for (int reel = 0; reel < 3; reel++) // the last spin's reels stopped on the grid the server drew
                Assert.Equal(received[0].ReelGridSymbols[reel], tiles.GetSymbolIdsForCoords(new[] { new Vector2(reel, 0), new Vector2(reel, 1), new Vector2(reel, 2) }));
        }

        [Fact]
        public void A_bet_above_the_balance_is_refused_and_the_error_reaches_the_app()
        {
            using var app = AppHarness.Boot();
            var game = LoadGame(app);
            var userId = app.Resolve<IUserModel>().User.Id;
            var errors = new List<SpinServiceErrorSignal>();
            app.Resolve<SignalBus>().Subscribe<SpinServiceErrorSignal>(errors.Add);
            var received = 0;
            game.Resolve<SpinResultReceivedSignal>().Event += _ => received++;
            long balance = app.App.Server.GetBalance(userId, "token");

            // Asks the spin service directly with these arguments, skipping the keypad and its
            // balance check, so the refusal comes from the server.
            game.Resolve<ISpinService>().RequestSpin(5000, 100);
            Assert.True(app.App.RunUntil(() => errors.Count > 0, "spin error", 10));

            Assert.Equal("Insufficient balance", errors[0].ErrorMsg);
            Assert.Equal(0, received);
            // The refused spin neither produces a result nor changes the server balance.
            Assert.Equal(balance, app.App.Server.GetBalance(userId, "token"));
        }

        [Fact]
        public void Leaving_the_game_disposes_its_instance_unloads_its_bundle_and_the_lobby_music_plays_again()
        {
            using var app = AppHarness.Boot();
            LoadGame(app);
            var context = Object.FindObjectOfType<GameObjectContext>();
            var bundles = app.Resolve<Frame.AssetLoading.IAssetLoadingService>();
            var music = app.Resolve<GrandAudioSources>().Music;
            Assert.True(bundles.BundleIsLoaded(GameId + "_game"));
            // While the game is loaded, the lobby music is stopped.
            Assert.True(app.App.RunUntil(() => !music.isPlaying, "the lobby music stopped", 10));

            // Fires the orchestrator trigger that goes back to the dashboard, with empty
            // arguments.
            app.Resolve<IOrchestrator>().Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL, "", "");
            Assert.True(app.App.RunUntil(() => app.App.State == "DASHBOARD", "DASHBOARD", 30));

            // A destroyed Unity object converts to false, so this asserts the game context was
            // destroyed.
            Assert.False(context); // destroyed
            Assert.False(app.Resolve<IGameActivationModel>().IsInGame);
            Assert.False(bundles.BundleIsLoaded(GameId + "_game"));
            // The music source plays again with the lobby clip once the dashboard is back.
            Assert.True(app.App.RunUntil(() => music.isPlaying && music.clip.name == "main_lobby_music", "the lobby music", 10));
        }
    }
}
