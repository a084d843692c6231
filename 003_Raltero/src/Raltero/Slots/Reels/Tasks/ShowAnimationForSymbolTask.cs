/*
 * Starts an animation, named by a raw string, on every visible stopped tile showing a symbol
 * across all reels. In fire-and-forget mode it completes right after starting. Otherwise it tracks
 * the tiles in animatedTiles and completes once each one has finished that animation or been
 * removed.
 */
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("ShowAnimationForSymbol", Description = "Trigger animation on all visible symbols and optionally wait for the completion of the animation")]
    [SPKParameter("Symbol ID", typeof(string), Index = 0)]
    [SPKParameter("Animation", typeof(string), Index = 1)]
    [SPKParameter("Fire and forget", typeof(bool), Index = 2)]
    public class ShowAnimationForSymbolTask : AbstractTask
    {
        private string symbolID;
        private string animation;
        private bool fireAndForget;
        private IVisibleStoppedTilesModel visibleTilesModel;
        /// <summary>
        /// This list is filled only in waiting mode. ReleaseTile removes tiles from it and
        /// completes the task when it empties.
        /// </summary>
        List<ITileView> animatedTiles = new List<ITileView>();

        /// <summary>
        /// Unlike the reel-specific tasks, this one keeps the animation exactly as given, so it
        /// must equal the string that tiles report on completion.
        /// </summary>
        public ShowAnimationForSymbolTask(string symbolID, string animation, bool fireAndForget, IVisibleStoppedTilesModel visibleTilesModel)
        {
            this.symbolID = symbolID;
            this.animation = animation;
            this.fireAndForget = fireAndForget;
            this.visibleTilesModel = visibleTilesModel;
        }

        public override void Execute()
        {
            var tiles = visibleTilesModel.GetTilesWithSymbolID(symbolID);

            for (var i = 0; i < tiles.Count; i++)
            {
                var tile = tiles[i];

                if (!fireAndForget)
                {
                    tile.TileAnimator.Completed += OnAnimationCompleted;
                    tile.OnRemove += ReleaseTile;
                    animatedTiles.Add(tile);
                }

                tile.TileAnimator.Animate(animation);
            }

            // When waiting, having no matching tiles completes the task at once.
            if (fireAndForget || tiles.Count == 0)
                Complete();
        }

        private void OnAnimationCompleted(ITileView tile, string completedAnamation)
        {
            // Animation names are compared with Equals, so case and spelling must match exactly.
            if (!animation.Equals(completedAnamation))
                return;
            ReleaseTile(tile);
        }

        /// <summary>
        /// Completion and removal both use this method, so a tile taken away before it finishes
        /// still lets the task complete.
        /// </summary>
        private void ReleaseTile(ITileView tile)
        {
            tile.TileAnimator.Completed -= OnAnimationCompleted;
            tile.OnRemove -= ReleaseTile;
            animatedTiles.Remove(tile);
            if (animatedTiles.Count == 0)
            {
                Complete();
            }
        }
    }
}
