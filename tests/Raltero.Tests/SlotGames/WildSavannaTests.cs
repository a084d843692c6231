using System.Collections.Generic;
using System.Linq;
using Frame.Orchestration;
using Raltero.Slots.Bets;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Tests.App;
using Raltero.WelveTro;
using TMPro;
using UnityEngine;
using WildSavanna;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class WildSavannaTests
    {
        /// <summary>A spin paying a line of lions (F) enters LION_STAMPEDE: the lions run from the start point to the end point, one lion per winning cell (a lioness more from 4 and 6), and the state ends when the last one is hidden.</summary>
        [Fact]
        public void A_lion_win_runs_the_lion_stampede_to_its_end()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wild_savanna");
            var stampede = game.Resolve<ILionStampedePM>();
            int lions = 0, ended = 0;
            stampede.StampedeRequested += count => lions = count;
            game.Resolve<ILionStampedeExecutor>().Completed += () => ended++;

            Assert.True(GameLoad.SpinUntil(app, game, () => ended > 0));
            Assert.InRange(lions, 3, 15);
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 5));
        }

        /// <summary>A reel stopped all wild (W) gets an expanded wild over each of its tiles, placed at the tiles' positions; the next spin clears them.</summary>
        [Fact]
        public void A_reel_stopped_all_wild_expands_a_wild_over_each_tile_until_the_next_spin()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wild_savanna");
            var view = Object.FindObjectOfType<ExpandingWildView>().transform;
            var at = new List<Vector2>();
            game.Resolve<IExpandingWildContainerPM>().ExpandWildAtPosition += at.Add;

            Assert.True(GameLoad.SpinUntil(app, game, () => at.Count > 0));
            int reel = (int)at[0].x;
            Assert.All(game.Resolve<ISpinDataProvider>().GetReelGridSymbols()[reel], symbol => Assert.Equal("W", symbol));
            Assert.Equal(new[] { new Vector2(reel, 0), new Vector2(reel, 1), new Vector2(reel, 2) }, at);
            var wilds = Enumerable.Range(0, view.childCount).Select(view.GetChild).ToList();
            var tiles = game.Resolve<ITilesGridInfoModel>();
            Assert.Equal(at.Select(tiles.GetTileWorldPosition), wilds.Select(w => (Vector2)w.position));

            GameLoad.SpinUntil(app, game, () => false, 1);
            Assert.All(wilds, w => Assert.True(w == null));
        }

        /// <summary>A win of the bet or more starts the coin shower (the coins' animator gets HasCoins) and, the session over, reaches the app's balance; the next spin stops it.</summary>
        [Fact]
        public void A_win_of_the_bet_or_more_showers_coins_until_the_next_spin()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wild_savanna");
            var coins = Object.FindObjectOfType<CoinsAnimationSignalHandler>().GetComponent<Animator>();

            Assert.True(GameLoad.SpinUntil(app, game, () => coins.GetBool("HasCoins")));
            Assert.True(game.Resolve<IWinDataProvider>().TotalWin >= game.Resolve<IBetModel>().CurrentTotalBet);
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 30));
            Assert.Equal(app.App.Server.GetBalance(app.Resolve<Frame.Authentication.IUserModel>().User.Id, "token"), app.Resolve<Frame.Balance.IBalanceModel>().GetBalance("token")); // the win reached the app's balance
            game.Resolve<ISpinButtonExecutor>().RequestSpin();
            Assert.True(app.App.RunUntil(() => !coins.GetBool("HasCoins"), "coins stopped", 5));
        }

        /// <summary>Three scatters (S) start free spins: the win boxes' label reads TOTAL WIN and the free-spins win box counts up to the free spins' running total, played without a bet.</summary>
        [Fact]
        public void Free_spins_count_the_running_total_up_in_the_free_spins_win_box()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wild_savanna");
            var freeSpins = game.Resolve<IFreeSpinsModel>();
            var texts = Object.FindObjectOfType<WinBoxController>().GetComponentsInChildren<TMP_Text>(true);

            Assert.True(GameLoad.SpinUntil(app, game, () => freeSpins.IsEnteringFreespins));
            long balance = app.App.Server.GetBalance(app.Resolve<Frame.Authentication.IUserModel>().User.Id, "token");
            Assert.True(app.App.RunUntil(() => freeSpins.IsExitingFreeSpins && GameLoad.State(game) == "IDLE", "free spins played", 60));
            Assert.Equal(new[] { "TOTAL WIN", "TOTAL WIN", freeSpins.GetRunningTotalWin().FormatCoins(CoinFormat.Plain) }, texts.Select(t => t.text));
            Assert.Equal(balance, app.App.Server.GetBalance(app.Resolve<Frame.Authentication.IUserModel>().User.Id, "token"));
        }

        /// <summary>A stop asked for while the win lines loop takes effect when the running line's highlight ends: the stop completes without an error, and a later stop completes at once.</summary>
        [Fact]
        public void Stopping_the_win_lines_loop_ends_it_when_the_running_highlight_ends()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wild_savanna");
            var highlight = new HeldHighlight();
            var looper = game.Instantiate<WinLinesAnimationLooper>(new object[] { highlight });
            int stopped = 0;
            looper.StartLooping(new[] { new Raltero.Slots.Services.SpinService.Data.WinLineVO("K", "1", new[] { new Vector2(0, 0) }, 10, 3) }, false, false);
            looper.StopLooping(() => stopped++);

            highlight.End();
            looper.StopLooping(() => stopped++);
            Assert.Equal(2, stopped);
        }

        /// <summary>A stop callback that starts the loop again with new lines leaves it looping: a later stop waits for the new line's highlight to end.</summary>
        [Fact]
        public void Restarting_the_win_lines_loop_from_its_stop_callback_keeps_it_looping()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wild_savanna");
            var highlight = new HeldHighlight();
            var looper = game.Instantiate<WinLinesAnimationLooper>(new object[] { highlight });
            var line = new Raltero.Slots.Services.SpinService.Data.WinLineVO("K", "1", new[] { new Vector2(0, 0) }, 10, 3);
            int stopped = 0;
            looper.StartLooping(new[] { line }, false, false);
            looper.StopLooping(() => looper.StartLooping(new[] { line }, false, false));

            highlight.End();
            looper.StopLooping(() => stopped++);
            Assert.Equal(0, stopped);
            highlight.End();
            Assert.Equal(1, stopped);
        }

        class HeldHighlight : ITileHighlightPresenter
        {
            System.Action _onComplete;
            public TileHighlightView View { set { } }
            public void Start(TileHighlightConfigVO config, System.Action onComplete) => _onComplete = onComplete;
            public void Stop() { }
            public void End() => _onComplete();
        }

        /// <summary>Leaving the game destroys its views: the wild, coin and win box views unsubscribe their signals (OnDestroy) without an error.</summary>
        [Fact]
        public void Leaving_the_game_unsubscribes_its_views_signals_without_an_error()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wild_savanna");
            var errors = new List<string>();
            Application.LogCallback record = (message, stack, type) => { if (type == LogType.Exception) errors.Add(message); };
            Application.logMessageReceived += record;
            try
            {
                app.Resolve<IOrchestrator>().Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL, "", "");
                Assert.True(app.App.RunUntil(() => app.App.State == "DASHBOARD", "DASHBOARD", 30));
            }
            finally
            {
                Application.logMessageReceived -= record;
            }
            Assert.False(Object.FindObjectOfType<ExpandingWildView>()); // destroyed
            Assert.Empty(errors);
        }
    }
}
