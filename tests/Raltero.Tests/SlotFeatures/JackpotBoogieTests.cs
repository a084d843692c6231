using System;
using System.Collections.Generic;
using System.Linq;
using JackpotBoogie;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Tests.App;
using Raltero.Tests.SlotGames;
using Xunit;
using Object = UnityEngine.Object;

namespace Raltero.Tests.SlotFeatures
{
    public class JackpotBoogieTests
    {
        /// <summary>
        /// A full stack on reel 0 enters the respins the server sent, played by the game's RESPINS states without a bet: reel 0 and
        /// each reel that lands fully stacked stay where they stopped while the others spin again.
        /// </summary>
        [Fact]
        public void Respins_hold_reel_0_and_each_stacked_reel_while_the_others_spin_again()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "jackpot_boogie");
            var respins = new List<SpinResultVO>();
            SpinResultVO trigger = null;
            long balance = 0; // the server's balance once the trigger's session (bet, respins, win) is paid
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id;
            game.Resolve<SpinResultReceivedSignal>().Event += r =>
            {
                if (r.GameState == "RESPIN") respins.Add(r);
                else if (r.NextGameState == "RESPIN") { trigger = r; balance = app.App.Server.GetBalance(user, "token"); }
            };
            Assert.True(GameLoad.SpinUntil(app, game, () => trigger != null, player: () => PlayBonus(game)));
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "respins played", 60));

            Assert.Equal(0, game.Resolve<ISpinService>().SpinRecordsLeft); // every respin the server sent was played
            Assert.Equal("BASEGAME", respins.Last().NextGameState);
            Assert.Equal(balance, app.App.Server.GetBalance(user, "token")); // the respins sent no spin request: no other bet taken
            var held = new List<int> { 0 };
            var stops = trigger.ReelStops;
            foreach (var respin in respins)
            {
                Assert.All(held, reel => Assert.Equal(stops[reel], respin.ReelStops[reel]));
                if (respin.Value("respinStack") is Dictionary<string, object> stack) held.Add(Convert.ToInt32(stack["reel"]));
                stops = respin.ReelStops;
            }
        }

        /// <summary>
        /// Three bonus symbols open the gift picks: the player starts them and opens boxes (and plays the DJ, balloon and party-foul
        /// games they hold) until the server's pick order ends; the round's total is credited to the app's balance as the server paid it.
        /// </summary>
        [Fact]
        public void Bonus_symbols_open_the_gift_picks_played_to_the_servers_total()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "jackpot_boogie");
            SpinResultVO bonus = null;
            game.Resolve<SpinResultReceivedSignal>().Event += r => { if (bonus == null && r.Value("picks") != null) bonus = r; };
            Assert.True(GameLoad.SpinUntil(app, game, () => bonus != null, player: () => PlayBonus(game)));
            var picks = new GiftGameResults(bonus, 0);
            Assert.True(app.App.RunUntil(() => PlayBonus(game) && GameLoad.State(game) == "IDLE", "gift picks played", 120));

            Assert.Equal(picks.payout, game.Resolve<IBonusRoundModel>().TotalWin);
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id;
            Assert.Equal(app.App.Server.GetBalance(user, "token"), app.Resolve<Frame.Balance.IBalanceModel>().GetBalance("token"));
        }

        static readonly HashSet<BonusGameItemView> Tapped = new HashSet<BonusGameItemView>();

        /// <summary>What the player does while the gift picks wait: presses play on the intro, then any box or item ready to open.</summary>
        static bool PlayBonus(Zenject.DiContainer game)
        {
            if (GameLoad.State(game) != "BONUS_GAME") return true;
            var view = Object.FindObjectOfType<GiftBonusGameView>();
            if (view.introPanel.activeSelf) { view.OnPlayButton(); return true; }
            var ready = Object.FindObjectsOfType<BonusGameItemView>().Where(i => i.isReady).ToList();
            var item = ready.FirstOrDefault(i => !Tapped.Contains(i)); // one tap at a time, each item once while the items stay ready
            if (ready.Count == 0) Tapped.Clear();
            if (item != null) { Tapped.Add(item); item.OnMouseDown(); }
            return true;
        }
    }
}
