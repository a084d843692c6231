using System.Linq;
using Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class WildKingdomTests
    {
        /// <summary>A spin the server makes hot (its reel grid id names the hot reels, "HOTREELS_24") runs HOT_REELS: while those reels spin their HW symbols turn wild ("hw"), so they stop showing the wild; the other reels keep HW.</summary>
        [Fact]
        public void Hot_reels_stop_with_their_hw_symbols_wild()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wild_kingdom");
            var spin = game.Resolve<ISpinDataProvider>();
            int hotCells = 0;
            game.Resolve<ClearWildSymbols>().OnClearWild += () =>
            {
                var hot = spin.CurrentReelGridId.Split('_')[1].Select(c => c - '1').ToList();
                var grid = spin.GetReelGridSymbols();
                for (int reel = 0; reel < grid.Count; reel++)
                    for (int row = 0; row < grid[reel].Count; row++)
                        if (grid[reel][row] == "HW")
                        {
                            hotCells += hot.Contains(reel) ? 1 : 0;
                            Assert.Equal(hot.Contains(reel) ? "hw" : "HW", game.Resolve<IVisibleStoppedTilesModel>().GetTileForCoord(new Vector2(reel, row)).SymbolId);
                        }
            };

            Assert.True(GameLoad.SpinUntil(app, game, () => hotCells > 0));
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 10));
        }
    }
}
