/*
 * Tests three wild features on a 3x3 grid whose wild symbol is Z, each enabled through a field of
 * the win module config. Expanding wilds run through their task, with the test standing in for the
 * wild views. Sticky wilds run across two forced free-spin results. A sliding wild runs through
 * its view, with the reel positions registered by hand because no reel views run here.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.StickyWilds;
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.GameFeatures.SlidingWild;
using Raltero.Slots.Reels.Models;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotFeatures
{
    public class WildsTests
    {
        const string Win = "Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers.WinModuleInstaller";
        /// <summary>
        /// Each inner array is one reel, listed top to bottom, and the coordinates below are (reel,
        /// row), so the Z wilds sit at (0,1), (1,2) and (2,0).
        /// </summary>
        static readonly string[][] Grid = { new[] { "BAR", "Z", "BLANK" }, new[] { "CHERRY", "CHERRY", "Z" }, new[] { "Z", "BAR", "BLANK" } };

        [Fact]
        public void Only_wilds_on_winning_reels_expand_hiding_their_tile_until_cleared()
        {
            using var g = new FeatureGame(c => { FeatureGame.Set(c, Win, "HasExpandingWilds", true);
                FeatureGame.Set(c, Win, "ExpandingWildConfigVo", JObject.Parse("{ 'audioClips': {}, 'expandingWildVO': { 'wildSymbolID': 'Z', 'DelayBetweenExpansion': 0.1 } }")); });
            // The CHERRY win spans two reels, 0 and 1, so only the wilds on those reels should
            // expand; the wild at (2,0) is left alone.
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
            // An expanded wild covers its tile, and that tile's animator stays disabled until the
            // wilds are cleared.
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
            // The first free-spins grid's wilds are stuck. Then a second grid with Z at (0,1)
            // again and a new Z at (2,1) is stuck on top of them.
            g.StopReelsOn(g.SpinForced(FeatureGame.Session(FeatureGame.Result("FREESPINS", "FREESPINS", null, Grid))));
            g.Container.Instantiate<StickAllPresentWildsTask>().Execute();
            var second = new[] { new[] { "BAR", "Z", "BLANK" }, new[] { "CHERRY", "BAR", "BLANK" }, new[] { "BLANK", "Z", "BAR" } };
            g.StopReelsOn(g.SpinForced(FeatureGame.Session(FeatureGame.Result("FREESPINS", "FREESPINS", null, second))));
            g.Container.Instantiate<StickAllPresentWildsTask>().Execute();

            // The union of both grids is expected: (1,2) and (2,0) from the first spin remain even
            // though the second grid lacks them, and (0,1), present in both, holds a single wild.
            foreach (var at in new[] { new Vector2(0, 1), new Vector2(1, 2), new Vector2(2, 0), new Vector2(2, 1) })
                Assert.True(sticky.ContainsWildAt(at), "no sticky wild at " + at);
            var kept = sticky.GetWildAtCoord(new Vector2(0, 1));
            g.Container.Instantiate<RemoveStickyWildsTask>().Execute();
            // The removal is checked after one frame. By then the kept wild compares equal to null
            // through Unity's overloaded equality.
            UnityEngine.EngineLoop.RunFrame();
            Assert.False(sticky.ContainsWildAt(new Vector2(0, 1)));
            Assert.True(kept == null); // destroyed
        }

        [Fact]
        public void A_sliding_wild_moves_one_reel_left_per_slide_and_leaves_the_grid_after_the_first_reel()
        {
            using var g = new FeatureGame(c => { FeatureGame.Set(c, Win, "HasSlidingWild", true);
                FeatureGame.Set(c, Win, "SlidingWildConfigVo", JObject.Parse("{ 'slidingWildVO': {}, 'audioClipMap': {} }")); });
            // A curve that reaches 1 at half a second makes each slide finish quickly.
            g.Container.Resolve<SlidingWildVO>().SlidingCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1));
            var grid = g.Container.Resolve<ITilesGridInfoModel>();
            // Reel centres are placed at x = 0, 2 and 4, and the tile width is 2, so each slide
            // left moves the wild 2 units.
            for (uint reel = 0; reel < 3; reel++) grid.RegisterReelCenterPointWorldPosition(reel, new Vector2(2 * reel, 0)); // as the reel views do
            grid.RegisterTileWidth(2);
            var wild = new GameObject("sliding_wild");
            wild.AddComponent<Animator>();
            var view = wild.AddComponent<SlidingWildView>();
            g.Container.InjectGameObject(wild);
            // The wild starts on reel 1, at that reel's centre x = 2.
            view.Initialise(1);
            wild.transform.position = new Vector3(2, 0, 0); // on reel 1
            int slides = 0, left = 0;
            view.OnSlideComplete += _ => slides++;
            view.OnWildLeavesGrid += _ => left++;

            view.SlideWild(0);
            g.RunUntil(() => slides == 1);
            // The first slide lands on reel 0 at x = 0, and the wild is still on the grid.
            Assert.Equal((0f, 0, 0), (wild.transform.position.x, view.CurrentReelIndex, left));
            view.SlideWild(0.2f);
            g.RunUntil(() => slides == 2);
            // The second slide goes past reel 0 to x = -2, one tile width further, and the wild
            // leaves the grid exactly once.
            Assert.Equal((-2f, 1), (wild.transform.position.x, left));
        }
    }
}
