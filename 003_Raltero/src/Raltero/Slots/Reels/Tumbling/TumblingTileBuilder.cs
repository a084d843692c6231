/*
 * Collects a delay, a final position and a view, then creates a TumblingTile from them. Values
 * that are never set stay at 0, 0 and null, and Build can be called again with the same values.
 */
using Raltero.Slots.Tiles;

namespace Raltero.Slots.Reels.Tumbling
{
	public class TumblingTileBuilder
	{
		private float _delayToMove;
		private int _finalPosition;
		private ITileView _tileView;

		public TumblingTileBuilder WithDelayToMove(float delay)
		{
			_delayToMove = delay;
			return this;
		}

		public TumblingTileBuilder WithFinalPosition(int finalPosition)
		{
			_finalPosition = finalPosition;
			return this;
		}

		public TumblingTileBuilder WithTileView(ITileView tileView)
		{
			_tileView = tileView;
			return this;
		}

		public TumblingTile Build()
		{
			return new TumblingTile(_delayToMove, _finalPosition, _tileView);
		}
	}
}
