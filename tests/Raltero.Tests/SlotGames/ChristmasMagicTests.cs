using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.ChristmasMagic;
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.GameStates;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Tests.App;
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
            var visited = new List<string>();
            game.Resolve<GameFlowFSMWithoutEnum>().OnTransitioned(t => visited.Add(t.Destination.Name));

            Assert.True(GameLoad.SpinUntil(app, game, () => visited.Contains("EXPANDING_WILDS")));
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 10));
            var winningReels = game.Resolve<IWinDataProvider>().GetWinningCoordinates().Select(c => c.x).ToList();
            var tiles = game.Resolve<IVisibleStoppedTilesModel>();
            Assert.NotEmpty(expanded);
            Assert.All(expanded, at => Assert.True(tiles.GetTileForCoord(at).SymbolId == "W" && winningReels.Contains(at.x)));
            var views = Object.FindObjectOfType<ChristmasMagicExpandingWildsView>();
            Assert.Equal(expanded.Count, views.ExpandingWildViews.Count);

            expanded.Clear();
            GameLoad.SpinUntil(app, game, () => false, 1);
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 10));
            Assert.Equal(expanded.Count, views.ExpandingWildViews.Count);
        }
    }
}
