using System.Linq;
using Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom;
using Raltero.Slots.Audio;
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

        /// <summary>While hot reels spin in the base game, the hot reel loop plays the clip for their number: HotReel2 for two hot reels.</summary>
        [Fact]
        public void Hot_reels_loop_the_clip_for_their_number()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wild_kingdom");
            foreach (var id in System.Enum.GetNames(typeof(HotReelAudio)))
                game.Resolve<IAudioClipModel>().RegisterAudioClip(id, AudioClip.Create(id, 1, 1, 1000, false));
            string played = null;

            Assert.True(GameLoad.SpinUntil(app, game, () => (played = Object.FindObjectsOfType<AudioSource>().Select(s => s.clip?.name).FirstOrDefault(n => n?.StartsWith("HotReel") == true)) != null));
            Assert.Equal("HotReel" + game.Resolve<ISpinDataProvider>().CurrentReelGridId.Split('_')[1].Length, played);
        }
    }
}
