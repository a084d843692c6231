/*
 * Builds one tile by hand with a FlipBookAnimator whose private WIN entry points at a two-sprite
 * FlipBookRenderer, then loops it and steps the engine loop one 30 fps frame at a time, recording
 * the sprite shown after each step. The engine loop is reset before and after, so no objects leak
 * between tests.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Raltero.Slots.Rendering;
using Raltero.Slots.Tiles.Factories;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.Slots
{
    public class FlipBookTests
    {
        /// <summary>A tile's flipbook animator looping its WIN flipbook (two frames at 30 fps) shows the frames in turn, over and over, until the loop is stopped.</summary>
        [Fact]
        public void A_looped_flipbook_animation_plays_its_frames_over_and_over()
        {
            EngineLoop.Reset();
            try
            {
                var tile = new GameObject("tile");
                // Kept inactive so that Unity defers the added components' Awake and OnEnable
                // until their private fields are filled by reflection and the tile is activated.
                tile.SetActive(false);
                var flipbook = new GameObject("win").AddComponent<FlipBookRenderer>();
                flipbook.transform.SetParent(tile.transform);
                flipbook.Sprites = new[] { Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero), Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero) };
                var animator = tile.AddComponent<FlipBookAnimator>();
                // FlipbookPair is a private nested type, so it is built with Activator and its
                // fields are set by name.
                var pairType = typeof(FlipBookAnimator).GetNestedType("FlipbookPair", BindingFlags.NonPublic);
                var pair = System.Activator.CreateInstance(pairType, true);
                pairType.GetField("ID").SetValue(pair, TileAnimation.WIN);
                pairType.GetField("animation").SetValue(pair, flipbook);
                // A List of that nested type is made through MakeGenericType, so it matches the
                // animator's private animations field.
                var pairs = (IList)System.Activator.CreateInstance(typeof(List<>).MakeGenericType(pairType));
                pairs.Add(pair);
                typeof(FlipBookAnimator).GetField("animations", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(animator, pairs); // as the tile prefab sets them
                // The animator is also given an idle object through its private Idle field.
                typeof(FlipBookAnimator).GetField("Idle", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(animator, new GameObject("idle"));
                tile.SetActive(true);

                animator.LoopAnimation(TileAnimation.WIN);
                var shown = new List<Sprite>();
                // Each step advances 1/30 s, one flipbook frame, and then samples the renderer's
                // current sprite.
                for (var frame = 0; frame < 5; frame++) { EngineLoop.RunFrame(1f / 30); shown.Add(flipbook.GetComponent<SpriteRenderer>().sprite); }
                // The frames alternate starting from the second sprite and wrap from the last back
                // to the first; for example, five steps give 1, 0, 1, 0, 1.
                Assert.Equal(new[] { flipbook.Sprites[1], flipbook.Sprites[0], flipbook.Sprites[1], flipbook.Sprites[0], flipbook.Sprites[1] }, shown);
            }
            finally
            {
                EngineLoop.Reset();
            }
        }
    }
}
