/*
 * Plays one animation on every visible stopped tile of one reel. Unless fire-and-forget is set, it
 * completes only after each tile has either finished that animation or been removed. Outstanding
 * tiles are tracked in a list. ReleaseTile takes a tile out, detaches its two handlers, and
 * completes the task once the list is empty. Both OnAnimationCompleted and the tile's OnRemove
 * event lead to ReleaseTile.
 */
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("ShowAnimationForAllSymbolsOnReel")]
    [SPKParameter("Reel index", typeof(int), Index = 0)]
    [SPKParameter("Tile animation", typeof(TileAnimation), Index = 1)]
    [SPKParameter("Fire and forget", typeof(bool), Index = 2)]
    public class ShowAnimationForAllSymbolsOnReelTask : AbstractTask
    {
        private readonly int _reelIndex;
        /// <summary>
        /// Stored as the enum's description string, because that string is the name passed to
        /// Animate and compared in the completion callback.
        /// </summary>
        private readonly string _tileAnimation;
        private readonly bool _fireAndForget;
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        private List<ITileView> _tiles;

        public ShowAnimationForAllSymbolsOnReelTask(int reelIndex,
            TileAnimation tileAnimation,
            bool fireAndForget,
            IVisibleStoppedTilesModel visibleStoppedTilesModel)
        {
            _reelIndex = reelIndex;
            _tileAnimation = tileAnimation.GetEnumDescription();
            _fireAndForget = fireAndForget;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        public override void Execute()
        {
            // The returned list is held in _tiles and shrunk by ReleaseTile as tiles finish.
            _tiles = _visibleStoppedTilesModel.GetTilesOnReel(_reelIndex);
            foreach (var tile in _tiles)
            {
                if (!_fireAndForget)
                {
                    // Handlers are attached before Animate is called, so a completion raised
                    // during Animate itself is still seen.
                    tile.TileAnimator.Completed += OnAnimationCompleted;
                    tile.OnRemove += ReleaseTile;
                }

                tile.TileAnimator.Animate(_tileAnimation);
            }

            // With no tiles no callback would ever arrive, so the task completes here. In
            // fire-and-forget mode no handlers were attached, and the task completes without
            // waiting.
            if (_fireAndForget || _tiles.Count == 0)
            {
                Complete();
            }
        }

        private void OnAnimationCompleted(ITileView tile, string animation)
        {
            // A completion is skipped when the animation name differs or the tile is not in
            // the list. Every other completion releases the tile.
            if (animation != _tileAnimation || !_tiles.Contains(tile))
            {
                return;
            }

            ReleaseTile(tile);
        }

        private void ReleaseTile(ITileView tile)
        {
            // Detaching both handlers means a tile that finishes and is later removed is released
            // only once.
            tile.TileAnimator.Completed -= OnAnimationCompleted;
            tile.OnRemove -= ReleaseTile;
            _tiles.Remove(tile);

            if (_tiles.Count == 0)
            {
                Complete();
            }
        }
    }
}
