using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.ChristmasMagic;
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Modules.Games;
using Raltero.Slots.GameStates;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Tests.App;
using TMPro;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class ChristmasMagicTests
    {
        /// <summary>A wild (W) on a reel of a win expands over its reel as the reel stops; the game's EXPANDING_WILDS state waits for the expansion, and the next spin clears it.</summary>
        [Fact]
        public void Wilds_on_winning_reels_expand_and_the_next_spin_clears_them()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "christmas_magic");
            var expanded = new List<Vector2>();
            game.Resolve<IExpandingWildContainerPM>().ExpandWildAtPosition += expanded.Add;
            var views = Object.FindObjectOfType<ChristmasMagicExpandingWildsView>();
            var tiles = game.Resolve<IVisibleStoppedTilesModel>();
            var wins = game.Resolve<IWinDataProvider>();
            bool? onWinningWilds = null;
            int shown = -1, afterNextSpin = -1;
            game.Resolve<GameFlowFSMWithoutEnum>().OnTransitioned(t =>
            {
                if (t.Source.Name == "EXPANDING_WILDS" && onWinningWilds == null)
                {
                    shown = views.ExpandingWildViews.Count;
                    onWinningWilds = expanded.Count > 0 && expanded.All(at => tiles.GetTileForCoord(at).SymbolId == "W" && wins.GetWinningCoordinates().Any(c => c.x == at.x));
                }
                else if (onWinningWilds != null && afterNextSpin < 0 && (t.Source.Name == "SPINNING" || t.Source.Name == "FREESPINS"))
                    afterNextSpin = views.ExpandingWildViews.Count; // that spin's own expansions come after it, in EXPANDING_WILDS
            });

            Assert.True(GameLoad.SpinUntil(app, game, () => afterNextSpin >= 0));
            Assert.True(onWinningWilds);
            Assert.Equal(expanded.Count, shown);
            Assert.Equal(0, afterNextSpin);
        }

        /// <summary>Three scatters (S) enter free spins: before the first free spin the bonuses reveal the server's award, the spins split over two of them, its multiplier on the third.</summary>
        [Fact]
        public void Scatters_reveal_the_awarded_spins_and_multiplier_before_the_free_spins()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "christmas_magic");
            var revealed = new List<ScatterInfo>();
            game.Resolve<IRevealingScatterContainerPM>().RevealScatter += (reel, info) => revealed.Add(info);
            int atFreeSpins = -1;
            game.Resolve<GameFlowFSMWithoutEnum>().OnTransitioned(t => { if (t.Destination.Name == "FREESPINS" && atFreeSpins < 0) atFreeSpins = revealed.Count; });

            var first = GameLoad.SpinUntil(app, game, r => r.NextGameState == "FREESPINS");
            Assert.True(app.App.RunUntil(() => atFreeSpins >= 0, "FREESPINS", 30));
            Assert.Equal(3, atFreeSpins);
            Assert.Equal(System.Convert.ToInt32(first.Value("freespins")), revealed.Where(i => i.AwardType == ScatterAwardType.Spins).Sum(i => i.AwardAmount));
            Assert.Equal(System.Convert.ToInt32(first.Value("multiplier")), revealed.Single(i => i.AwardType == ScatterAwardType.Multipler).AwardAmount);
        }

        /// <summary>The free spins show the server's multiplier ("2x"); back in the base game the multiplier is hidden and the app's balance has the session's win.</summary>
        [Fact]
        public void Free_spins_show_the_multiplier_and_the_base_game_hides_it()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "christmas_magic");
            var view = app.Resolve<IGameActivationModel>().GameInstance.GetComponentInChildren<AllWinMultiplierViewTMP>(true);
            var text = view.GetComponentInChildren<TMP_Text>(true);
            var shown = new List<string>();
            game.Resolve<GameFlowFSMWithoutEnum>().OnTransitioned(t => { if (t.Source.Name == "FREESPINS") shown.Add(text.text); });

            var first = GameLoad.SpinUntil(app, game, r => r.NextGameState == "FREESPINS");
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 60));
            Assert.NotEmpty(shown);
            Assert.All(shown, s => Assert.Equal(first.Value("multiplier") + "x", s));
            Assert.False(view.gameObject.activeSelf);
            Assert.Equal(app.App.Server.GetBalance(app.Resolve<Frame.Authentication.IUserModel>().User.Id, "token"), app.Resolve<Frame.Balance.IBalanceModel>().GetBalance("token")); // WIN_OUTRO: the session's win reached the app's balance
        }
    }
}
