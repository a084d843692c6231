using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.StickyWilds;
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.Reels.Models;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotFeatures
{
    public class WildsTests
    {
        const string Win = "Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers.WinModuleInstaller";
        static readonly string[][] Grid = { new[] { "BAR", "Z", "BLANK" }, new[] { "CHERRY", "CHERRY", "Z" }, new[] { "Z", "BAR", "BLANK" } };

        [Fact]
        public void Only_wilds_on_winning_reels_expand_hiding_their_tile_until_cleared()
        {
            using var g = new FeatureGame(c => { FeatureGame.Set(c, Win, "HasExpandingWilds", true);
                FeatureGame.Set(c, Win, "ExpandingWildConfigVo", JObject.Parse("{ 'audioClips': {}, 'expandingWildVO': { 'wildSymbolID': 'Z', 'DelayBetweenExpansion': 0.1 } }")); });
            var result = g.SpinForced(FeatureGame.Session(FeatureGame.Result("BASEGAME", "BASEGAME", null, Grid, ("CHERRY", 2, 50, false))));
            g.StopReelsOn(result);
            var wilds = g.Container.Resolve<ExpandingWildContainerPM>();
            var expanded = new List<Vector2>();
            wilds.ExpandWildAtPosition += expanded.Add;
            var task = g.Container.Instantiate<ExpandWildsTask>(new object[] { false });
            bool done = false;
            task.Completed += _ => done = true;

            task.Execute();
            g.RunUntil(() => expanded.Count == 2);
            wilds.AllWildsHaveExpanded(); // the wild views report their animation finished
            Assert.True(done);
            Assert.Equal(new[] { new Vector2(0, 1), new Vector2(1, 2) }, expanded);
            var tiles = g.Container.Resolve<IVisibleStoppedTilesModel>();
            Assert.False(tiles.GetTileForCoord(new Vector2(0, 1)).TileAnimator.Animator.enabled);
            wilds.ClearAllExpandingWilds();
            Assert.True(tiles.GetTileForCoord(new Vector2(0, 1)).TileAnimator.Animator.enabled);
        }

        [Fact]
        public void Sticky_wilds_stay_from_spin_to_spin_without_doubling_and_go_when_removed()
        {
            using var g = new FeatureGame(c => { FeatureGame.Set(c, Win, "HasStickyWilds", true);
                FeatureGame.Set(c, Win, "StickyWildsConfig", JObject.Parse("{ 'symbolId': 'Z' }")); });
            var sticky = g.Container.Resolve<IStickyWildsModel>();
            g.Container.Resolve<StickyWildsConfig>().stickyWildPrefab = new GameObject("sticky_wild"); // blank art
            g.Spin(); // a session's first spin is a base-game one
            g.StopReelsOn(g.SpinForced(FeatureGame.Session(FeatureGame.Result("FREESPINS", "FREESPINS", null, Grid))));
            g.Container.Instantiate<StickAllPresentWildsTask>().Execute();
            var second = new[] { new[] { "BAR", "Z", "BLANK" }, new[] { "CHERRY", "BAR", "BLANK" }, new[] { "BLANK", "Z", "BAR" } };
            g.StopReelsOn(g.SpinForced(FeatureGame.Session(FeatureGame.Result("FREESPINS", "FREESPINS", null, second))));
            g.Container.Instantiate<StickAllPresentWildsTask>().Execute();

            foreach (var at in new[] { new Vector2(0, 1), new Vector2(1, 2), new Vector2(2, 0), new Vector2(2, 1) })
                Assert.True(sticky.ContainsWildAt(at), "no sticky wild at " + at);
            var kept = sticky.GetWildAtCoord(new Vector2(0, 1));
            g.Container.Instantiate<RemoveStickyWildsTask>().Execute();
            UnityEngine.EngineLoop.RunFrame();
            Assert.False(sticky.ContainsWildAt(new Vector2(0, 1)));
            Assert.True(kept == null); // destroyed
        }
    }
}
