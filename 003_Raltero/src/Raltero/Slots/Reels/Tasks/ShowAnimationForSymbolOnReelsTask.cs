/*
 * Animates the visible stopped tiles showing one symbol across a list of reels given as
 * comma-separated indexes. Tiles from all listed reels go into one list. In fire-and-forget mode
 * the task completes right after starting the animations; otherwise it completes once every
 * collected tile has finished the animation or been removed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("ShowAnimationForSymbolOnReels")]
    [SPKParameter("Reels", typeof(string), Index = 0)]
    [Description("comma separated list of reel indexes")]
    [SPKParameter("Symbol", typeof(string), Index = 1)]
    [SPKParameter("Tile animation", typeof(TileAnimation), Index = 2)]
    [SPKParameter("Fire and forget", typeof(bool), Index = 3)]
    public class ShowAnimationForSymbolOnReelsTask : AbstractTask
    {
        private readonly int[] _reels;
        private string _symbol;
        private string _tileAnimation;
        private bool _fireAndForget;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private List<ITileView> _tiles;

        public ShowAnimationForSymbolOnReelsTask(string reels, string symbol, TileAnimation tileAnimation,
            bool fireAndForget, IVisibleStoppedTilesModel visibleStoppedTilesModel)
        {
            // The list is parsed once at construction, so "0,2,4" becomes [0, 2, 4]. int.Parse
            // throws on any entry that is not an integer.
            _reels = reels.Split(',').Select((string c) => int.Parse(c)).ToArray();
            _symbol = symbol;
            _tileAnimation = tileAnimation.GetEnumDescription();
            _fireAndForget = fireAndForget;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        public override void Execute()
        {
            // Each run builds a new list, so tiles from an earlier Execute are not awaited again.
            _tiles = new List<ITileView>();
            foreach (var reelIndex in _reels)
            {
                var reelTiles = _visibleStoppedTilesModel.GetTilesWithSymbolIDOnReel(reelIndex, _symbol);
                _tiles.AddRange(reelTiles);
                // In waiting mode each tile is subscribed before Animate, so a completion raised
                // during Animate is still caught.
                foreach (ITileView tile in reelTiles)
                {
                    if (!_fireAndForget)
                    {
                        tile.TileAnimator.Completed += OnAnimationCompleted;
                        tile.OnRemove += ReleaseTile;
                    }

                    tile.TileAnimator.Animate(_tileAnimation);
                }
            }

            // When waiting, no matching tiles means the list stays empty and Complete is
            // called here.
            if (_fireAndForget || _tiles.Count == 0)
            {
                Complete();
            }
        }

        private void OnAnimationCompleted(ITileView tile, string animation)
        {
            // Only the completion of the animation this task started releases a tile. Completions
            // of other animations are ignored.
            if (animation != _tileAnimation)
            {
                return;
            }

            ReleaseTile(tile);
        }

        /// <summary>
        /// Completion and OnRemove share this method, so a removed tile counts as finished.
        /// Complete fires once the combined list for all reels is empty.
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
