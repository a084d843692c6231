using System.Collections.Generic;
using System.Linq;
using Diamond;
using Diamond.Minigame;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Tests.App;
using TMPro;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class DiamondTests
    {
        /// <summary>Three scatters (X) or more open pick-a-door: the door the player picks shows the server's pick, the others what they hid, and the pick's bets are paid with the spin's win.</summary>
        [Fact]
        public void Scatters_open_pick_a_door_and_the_picked_door_is_paid()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "diamond");
            MinigameControlller doors = null;

            Assert.True(GameLoad.SpinUntil(app, game, () => (doors = Object.FindObjectOfType<MinigameControlller>()) != null));
            var bonus = game.Resolve<IMinigameDataProvider>().Data;
            var texts = doors.GetComponentsInChildren<DoorController>().Select(d => d.GetComponentInChildren<TMP_Text>()).ToList();
            Assert.True(app.App.RunUntil(() => !string.IsNullOrEmpty(doors.transform.Find("Multiplier").GetComponent<TMP_Text>().text), "doors shown", 5));
            doors.GetComponentsInChildren<UnityEngine.UI.Button>()[1].onClick.Invoke();

            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 10));
            Assert.Equal(new[] { bonus.remaining[0] / bonus.extraMultiplier + "x", bonus.pick + "x", bonus.remaining[1] / bonus.extraMultiplier + "x" }, texts.Select(t => t.text));
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id; // WIN_OUTRO credited the pick with the spin's win, as the server paid it
            Assert.Equal(app.App.Server.GetBalance(user, "token"), app.Resolve<Frame.Balance.IBalanceModel>().GetBalance("token"));
        }
    

        /// <summary>A line win without the door bonus (the player picks a door when one comes) enters COINS: the coin spawner launches the win's coins (Normal: its normalCoinAmount) one after another, and the state ends when the last has flown.</summary>
        [Fact]
        public void A_win_without_the_door_bonus_launches_the_coins_then_ends()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "diamond");
            var coins = game.Resolve<DiamonCoinSpawnContainerPM>();
            DRCoinSpawner.Quantity? asked = null;
            int launched = -1;
            string state = null;
            coins.CreateCoins += quantity => (asked, state) = (quantity, GameLoad.State(game));
            coins.Completed += () => launched = state == "COINS" ? Object.FindObjectOfType<DRCoinSpawner>().GetComponentsInChildren<Rigidbody>(true).Length : launched;

            Assert.True(GameLoad.SpinUntil(app, game, () => launched >= 0, 40, PickADoor));
            Assert.Equal(DRCoinSpawner.Quantity.Normal, asked);
            Assert.Equal(3, launched);
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 5));
        }
    

        /// <summary>A line of diamonds (D) is the jackpot: a scatter flies from each of its tiles (sent as the first line), the jackpot animation plays, then the free spins the server drew are played at no bet, its multiplier on their wins.</summary>
        [Fact]
        public void A_line_of_diamonds_reveals_the_jackpot_then_plays_the_free_spins()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "diamond");
            var flown = new List<string>();
            game.Resolve<IDiamondRevealingScatterContainerJackpotWinPM>().MoveScatterFromPosition += (at, reel, symbol) => flown.Add(symbol);
            var results = new List<SpinResultVO>();
            game.Resolve<Raltero.Slots.Services.SpinService.Signals.SpinResultReceivedSignal>().Event += results.Add;

            Assert.True(GameLoad.SpinUntil(app, game, () => flown.Count > 0, 80, PickADoor));
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 60));
            var jackpot = results.Last(r => r.GameState == "BASEGAME");
            Assert.Equal(Enumerable.Repeat("D", jackpot.WinData.WinLines[0].WinCoordinates.Length), flown);
            var free = results.Skip(results.IndexOf(jackpot) + 1).ToList();
            Assert.Equal(System.Convert.ToInt32(jackpot.Value("freespins")), free.Count);
            Assert.Equal(jackpot.WinData.TotalWin + free.Sum(r => r.WinData.TotalWin), game.Resolve<ISpinService>().GetCurrentGameSession().GameSessionWin);
        }

        /// <summary>A win of five bets or more without a line of diamonds is a huge win: its reveal animation plays in HUGE_WIN_REVEAL, then the free spins the server drew are played.</summary>
        [Fact]
        public void A_huge_win_plays_its_reveal_then_the_free_spins()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "diamond");
            string revealedIn = null;
            game.Resolve<IDiamondRevealingScatterContainerHugeWinPM>().ShowAnim += () => revealedIn = GameLoad.State(game);
            var results = new List<SpinResultVO>();
            game.Resolve<Raltero.Slots.Services.SpinService.Signals.SpinResultReceivedSignal>().Event += results.Add;

            Assert.True(GameLoad.SpinUntil(app, game, () => revealedIn != null, 40, PickADoor));
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 60));
            var huge = results.Last(r => r.GameState == "BASEGAME");
            Assert.Equal("HUGE_WIN_REVEAL", revealedIn);
            Assert.True(huge.WinData.TotalWin >= 5 * game.Resolve<Raltero.Slots.Bets.IBetModel>().CurrentTotalBet);
            Assert.DoesNotContain(huge.WinData.WinLines, line => line.SymbolID == "D");
            Assert.Equal(System.Convert.ToInt32(huge.Value("freespins")), results.Count - results.IndexOf(huge) - 1);
        }

        /// <summary>A door bonus on the way: the player picks the first door.</summary>
        static void PickADoor() => Object.FindObjectOfType<MinigameControlller>()?.GetComponentsInChildren<UnityEngine.UI.Button>()[0].onClick.Invoke();
    }
}
