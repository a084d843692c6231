/*
 * Animates every visible stopped tile that shows the given symbol on one reel. In fire-and-forget
 * mode it completes right after starting the animations and listens for nothing. Otherwise it
 * subscribes to each tile's completion and removal and completes once the tile list has emptied.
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
    [SPKTask("ShowAnimationForSymbolOnReel")]
    [SPKParameter("Reel index", typeof(int), Index = 0)]
    [SPKParameter("Symbol ID", typeof(string), Index = 1)]
    [SPKParameter("Tile animation", typeof(TileAnimation), Index = 2)]
    [SPKParameter("Fire and forget", typeof(bool), Index = 3)]
    public class ShowAnimationForSymbolOnReelTask : AbstractTask
    {
        private int _reelIndex;
        private string _symbolId;
        private string _tileAnimation;
        private bool _fireAndForget;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private List<ITileView> _tiles;

        public ShowAnimationForSymbolOnReelTask(int reelIndex, string symbolId, TileAnimation tileAnimation,
            bool fireAndForget, IVisibleStoppedTilesModel visibleStoppedTilesModel)
        {
            _reelIndex = reelIndex;
            _symbolId = symbolId;
            _tileAnimation = tileAnimation.GetEnumDescription();
            _fireAndForget = fireAndForget;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        public override void Execute()
        {
            // The list is fetched on each Execute, and in waiting mode it also serves as the set
            // of tiles still pending.
            _tiles = _visibleStoppedTilesModel.GetTilesWithSymbolIDOnReel(_reelIndex, _symbolId);

            foreach (ITileView tile in _tiles)
            {
                // Handlers are attached before Animate, so a completion raised during Animate is
                // still caught.
                if (!_fireAndForget)
                {
                    tile.TileAnimator.Completed += OnAnimationCompleted;
                    tile.OnRemove += ReleaseTile;
                }

                tile.TileAnimator.Animate(_tileAnimation);
            }

            // When waiting with an empty tile list, there is nothing to wait for, so finish at once.
            if (_fireAndForget || _tiles.Count == 0)
            {
                Complete();
            }
        }

        private void OnAnimationCompleted(ITileView tile, string animation)
        {
            // Other animations and tiles already released from the list are ignored, so no tile is
            // released twice.
            if (animation != _tileAnimation || !_tiles.Contains(tile))
            {
                return;
            }
            

            ReleaseTile(tile);
        }

        /// <summary>
        /// This also runs when a tile is removed, so removed tiles count as finished. The last tile
        /// to leave calls Complete.
        /// </summary>
        private void ReleaseTile(ITileView tile)
        {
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
