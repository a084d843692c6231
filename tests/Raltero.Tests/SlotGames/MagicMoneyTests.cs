using System.Collections.Generic;
using System.Linq;
using Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney;
using Raltero.Slots.GameStates;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.Utils;
using Raltero.Tests.App;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class MagicMoneyTests
    {
        /// <summary>Enough coins (X) lock with their prizes and start respins (RESPINS results, new coins renew them); at the end the coins fly to the counter one by one and the counter shows the respins' total the server paid.</summary>
        [Fact]
        public void Respins_collect_the_locked_coins_prizes()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "magic_money");
            var results = new List<SpinResultVO>();
            game.Resolve<SpinResultReceivedSignal>().Event += results.Add;
            var trigger = GameLoad.SpinUntil(app, game, r => r.Value("lockedSymbols") != null);
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 60));

            Assert.Equal("RESPINS", results[results.IndexOf(trigger) + 1].GameState);
            var total = System.Convert.ToInt64(results.Last().Value("respinsTotalWin"));
            var counter = Object.FindObjectOfType<MMWinPresentaionView>().transform.Find("Total").GetComponent<TMP_Text>();
            Assert.Equal(FormattingTools.FormatCoins(total, CoinFormat.PlainOver10K), counter.text);
        }

        /// <summary>
        /// The jackpot popup opens on entering the game (its Close hides it). Coins land labelled as their reel stops: a jackpot coin (jp
        /// MINI/MINOR/MAJOR/GRAND) with its name, the others with their prize; a jackpot coin is worth what the game's jackpot display
        /// shows for the current bet (nothing for a jackpot the bet is too low for).
        /// </summary>
        [Fact]
        public void Coins_land_labelled_and_a_jackpot_coin_pays_the_jackpot_shown_for_the_bet()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "magic_money");
            var popup = Object.FindObjectOfType<MMJackpotView>().JackPotPopUpObject;
            Assert.True(popup.activeSelf);
            popup.transform.Find("Close").GetComponent<Button>().OnPointerClick(null);
            Assert.False(popup.activeSelf);
            var spin = game.Resolve<ISpinDataProvider>();
            var labels = new List<string>();
            game.Resolve<GameFlowFSMWithoutEnum>().OnTransitioned(t =>
            {
                if (t.Destination.Name == "MAGIC_COINS") labels = Coins(spin.CurrentSpinResult).Select(c => game.Resolve<IVisibleStoppedTilesModel>()
                    .GetTileForCoord(new Vector2(System.Convert.ToInt32(c["x"]), System.Convert.ToInt32(c["y"]))).TileAnimator.Animator.GetComponentInParent<MMMagicSymbolController>().prizeText.text).ToList();
            });
            var coins = Coins(GameLoad.SpinUntil(app, game, r => r.GameState != "RESPINS" && Coins(r).Any(c => (string)c["jp"] != "NONE"))).ToList();
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 60));

            Assert.Equal(coins.Select(c => (string)c["jp"] != "NONE" ? (string)c["jp"] : FormattingTools.FormatCoins(System.Convert.ToInt64(c["prize"]), CoinFormat.B_M_K_C)), labels);
            var coin = coins.First(c => (string)c["jp"] != "NONE");
            Assert.Equal(System.Convert.ToInt64(coin["prize"]), Object.FindObjectOfType<MMJackPotController>().GetJackPotAmount((string)coin["jp"]));
        }

        static IEnumerable<Dictionary<string, object>> Coins(SpinResultVO result)
            => (result.Value("lockedSymbols") as List<object> ?? new List<object>()).Cast<Dictionary<string, object>>();
    }
}
