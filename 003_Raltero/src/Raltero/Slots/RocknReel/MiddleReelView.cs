/*
 * Builds tiles like the base reel view, then shifts each one by a serialized offset whose sign
 * alternates: even indices negative, odd indices positive.
 */
namespace Raltero.Slots.RocknReel
{
    using UnityEngine;
    using Raltero.Slots.Reels.Views;
    using Raltero.Slots.Tiles;
    
    public class MiddleReelView : ReelView
    {
		[SerializeField]
		private float tilePositionOffset;

        public override ITileView InstantiateTile(string symbolId, int index)
        {
            var tile = base.InstantiateTile(symbolId, index) as TileView;

            // Example with tilePositionOffset 5: index 0 gets -5, index 1 gets 5, index 2 gets -5.
            if(index % 2 == 0)
            {
                tile.positionOffset = -tilePositionOffset;
            }
            else
            {
                tile.positionOffset = tilePositionOffset;
            }

            return tile;
        }
    }
}
