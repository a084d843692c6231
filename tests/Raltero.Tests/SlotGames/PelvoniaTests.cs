using System.Collections.Generic;
using System.Linq;
using Frame.Authentication;
using Raltero.Slots.GameStates;
using Raltero.Slots.Pelvonia.TopBar;
using Raltero.Slots.Reels.Tumbling;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Parsers;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    /// <summary>Pelvonia (High5): the remote spin's records are parsed by the High5 parser; a winning record tumbles into the next, served from the same session.</summary>
    public class PelvoniaTests
    {
        [Fact]
        public void Remote_spin_records_are_parsed_and_a_tumble_is_followed_without_a_new_request()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "pelvonia.empress_of_time");
            Assert.IsType<High5SpinResultParser>(game.Resolve<ISpinResultParser>());
            string user = app.Resolve<IUserModel>().User.Id;
            var results = new List<SpinResultVO>();
            int tumble = -1;
            long balanceAtTumble = 0;
            game.Resolve<SpinResultReceivedSignal>().Event += result =>
            {
                results.Add(result);
                if (tumble < 0 && result.TumblingOccurs)
                {
                    tumble = results.Count - 1;
                    balanceAtTumble = app.App.Server.GetBalance(user, "token");
                }
            };

            var visited = new List<string>();
            game.Resolve<GameFlowFSMWithoutEnum>().OnTransitioned(t => visited.Add(t.Destination.Name));

            Assert.True(GameLoad.SpinUntil(app, game, () => tumble >= 0 && results.Count > tumble + 1), "no tumble");
            Assert.Contains("TUMBLING", visited); // the game's state machine played the tumble's record on its own
            Assert.IsType<TumblingReelSpinningStrategy>(game.Resolve<Zenject.IFactory<IReelSpinningStrategy>>().Create()); // the framework's tumbling reels
            Assert.NotEmpty(results[tumble].WinData.WinLines);
            Assert.Equal(balanceAtTumble, app.App.Server.GetBalance(user, "token"));
            Assert.Same(results[tumble + 1].High5SpinRecord, game.Resolve<IHigh5SpinResult>().GetCurrentHigh5SpinRecord());
        }

        /// <summary>
        /// Three FG scatters give the data's 5 free spins, played from the session's records under the top bar's FREESPINS message;
        /// the session's win (tumbles included) reaches the app's balance as the server paid it.
        /// </summary>
        [Fact]
        public void Scatters_give_the_free_spins_under_the_top_bars_freespins_message_and_the_session_win_is_credited()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "pelvonia.empress_of_time");
            var bar = Object.FindObjectOfType<High5TopBarView>().GetComponent<Animator>();
            int free = 0;
            game.Resolve<GameFlowFSMWithoutEnum>().OnTransitioned(t => free += t.Destination.Name == "FREESPINS" ? 1 : 0);

            Assert.True(GameLoad.SpinUntil(app, game, () => free > 0));
            Assert.True(app.App.RunUntil(() => bar.GetCurrentAnimatorStateInfo(0).IsName("FreeSpins"), "free spins message", 2));
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "free spins played", 60));
            Assert.Equal(5, free);
            string user = app.Resolve<IUserModel>().User.Id;
            Assert.Equal(app.App.Server.GetBalance(user, "token"), app.Resolve<Frame.Balance.IBalanceModel>().GetBalance("token"));
        }

        /// <summary>The stop button quick-stops the tumbling reels: each reel reports its spin completed once, and the reels stop.</summary>
        [Fact]
        public void The_stop_button_stops_the_tumbling_reels_with_one_completion_per_reel()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "pelvonia.empress_of_time");
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 10));
            var reels = game.Resolve<ISpinScheduler>();
            var grid = game.Resolve<Raltero.Slots.Reels.Models.IReelsGridStateModel>();
            var reelCount = game.Resolve<Raltero.Slots.Reels.Models.IReelsModel>().GetInitialReelStops().Count;
            var completions = new Dictionary<int, int>();
            for (int i = 0; i < reelCount; i++) grid.GetReelSpinEvents(i).SpinCompleted += reel => completions[reel] = completions.GetValueOrDefault(reel) + 1;
            var received = 0;
            game.Resolve<SpinResultReceivedSignal>().Event += _ => received++;

            game.Resolve<Raltero.Slots.Keypad.BaseGame.SpinButton.ISpinButtonExecutor>().RequestSpin();
            Assert.True(app.App.RunUntil(() => received > 0 && reels.IsSpinning(), "spin result", 10));
            game.Resolve<Raltero.Slots.Keypad.BaseGame.StopButton.IStopSpinButtonPM>().RequestStopSpin();
            Assert.True(app.App.RunUntil(() => !reels.IsSpinning(), "reels stopped", 10));
            Assert.Equal(Enumerable.Repeat(1, reelCount), Enumerable.Range(0, reelCount).Select(i => completions.GetValueOrDefault(i)));
        }

        /// <summary>The game's IDLE state asks the top bar for the TITLE message; its animator shows that message's state.</summary>
        [Fact]
        public void The_top_bar_shows_the_title_when_the_game_is_idle()
        {
            using var app = AppHarness.Boot();
            GameLoad.Load(app, "pelvonia.empress_of_time");
            var bar = UnityEngine.Object.FindObjectOfType<High5TopBarView>().GetComponent<UnityEngine.Animator>();
            Assert.True(app.App.RunUntil(() => bar.GetCurrentAnimatorStateInfo(0).IsName("Title"), "title shown", 2));
        }
    }
}
