/*
 * Plays the disappear animation on every tile at the winning coordinates. The task completes when
 * the tiles report completion, or at once on a win-sequence skip. The first parameter chooses
 * where the coordinates come from: the win data of the spin that triggered free spins, or the
 * current win data provider. With Skippable set, a skip already in progress completes the task
 * immediately. Otherwise SkipEvent is subscribed, and OnSkip stops every tile and completes.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Tumbling.Tasks;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using System.Linq;
using UnityEngine;

namespace Raltero.Slots.Reels.Tumbling.Tasks
{
	[SPKTask("TumblingReelsMakeWinningSymbolsDisapear")]
	[SPKParameter("Winlines that triggered fs", typeof(bool), Index = 0)]
	[SPKParameter("Skippable", typeof(bool), Index = 1)]
	public class TumblingReelsMakeWinningSymbolsDisapearTask : AbstractTask
	{
		private IWinDataProvider _winDataProvider;
		private IVisibleStoppedTilesModel _visibleStoppedTilesModel;
		private ISpinDataProvider _spinDataProvider;
		private IWinSequenceModel _winSequenceModel;
		private bool _isUseWinlinesThatTriggeredFS;
		private bool _skippable;

		public TumblingReelsMakeWinningSymbolsDisapearTask(
			bool isUseWinlinesThatTriggeredFS, 
			bool skippable, 
			IWinDataProvider winDataProvider, 
			IVisibleStoppedTilesModel visibleStoppedTilesModel, 
			ISpinDataProvider spinDataProvider,
			IWinSequenceModel winSequenceModel
		)
		{
			_winDataProvider = winDataProvider;
			_visibleStoppedTilesModel = visibleStoppedTilesModel;
			_spinDataProvider = spinDataProvider;
			_isUseWinlinesThatTriggeredFS = isUseWinlinesThatTriggeredFS;
			_skippable = skippable;
			_winSequenceModel = winSequenceModel;
		}

		public override void Execute()
		{
			_allWinCoords = _isUseWinlinesThatTriggeredFS ? _spinDataProvider.PreviousSpinResultFromFreeSpinsTrigger.WinData.GetAllWinCoords().ToArray() : _winDataProvider.GetWinningCoordinates().ToArray();

			var tiles = _visibleStoppedTilesModel.GetTilesForCoords(_allWinCoords);
			// The completion target is the number of tiles the model returns for these
			// coordinates; OnTileViewAnimcompleted counts toward it.
			tileCount = tiles.Count;

			if (_skippable)
			{
				if (_winSequenceModel.IsSkipingNow)
				{
					Complete();
				}
				else
				{
					_winSequenceModel.SkipEvent += OnSkip;
				}
			}
			
			foreach (var coord in _allWinCoords)
			{
				// A skip already in progress means Complete has run, so no animation is started.
				if (_skippable && _winSequenceModel.IsSkipingNow)
				{
					break;
				}

				var tileView = _visibleStoppedTilesModel.GetTileForCoord(coord);

				tileView.TileAnimator.Completed += OnTileViewAnimcompleted;
				tileView.TileAnimator.Animate("TriggerDisappear");
			}
		}

		private void OnSkip(SkipWinSequenceBehaviour obj)
		{
			// Detaches each tile's completion handler before sending STOP, so no late completion
			// reaches the counter.
			foreach (var coord in _allWinCoords)
			{
				var tileView = _visibleStoppedTilesModel.GetTileForCoord(coord);
				
				tileView.TileAnimator.Completed -= OnTileViewAnimcompleted;
				tileView.TileAnimator.Animate(TileAnimation.STOP);
			}

			_winSequenceModel.SkipEvent -= OnSkip;
			completedTileCount = 0;
			Complete();
		}

		private int completedTileCount;
		private int tileCount;
		private Vector2[] _allWinCoords;

		private void OnTileViewAnimcompleted(Tiles.ITileView tile, string anim)
		{
			tile.TileAnimator.Completed -= OnTileViewAnimcompleted;
			completedTileCount++;

			// Uses >= against the stored target, then resets the counter and drops the skip
			// handler before completing.
			if (completedTileCount >= tileCount)
			{
				completedTileCount = 0;
				_winSequenceModel.SkipEvent -= OnSkip;
				Complete();
			}
		}
	}
}
