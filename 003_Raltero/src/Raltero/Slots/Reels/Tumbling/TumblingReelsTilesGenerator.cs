/*
 * Builds the TumblingTile lists for one reel, chosen by the reel config's Index. It makes three
 * kinds of list: a full drop-in of TilesCount new tiles for a normal spin; tiles placed directly
 * at rest for initialization or a single position; and, for a tumble, new tiles plus shifted
 * survivors after the winning tiles are removed. Tile views come from the CreateTile delegate and
 * are given the reel's tile count. Each entry has a start Position on its view and a lower
 * FinalPosition that TumblingTile.Move falls toward. DelayToMove staggers when each tile starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Reels.Data;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles;

namespace Raltero.Slots.Reels.Tumbling
{
public class TumblingReelsTilesGenerator
{
	private readonly IReelsModel _reelsModel;
	private readonly IReelConfig _reelConfig;
	private readonly CreateTile _tileCreateMethod;

	public TumblingReelsTilesGenerator(
		IReelConfig reelConfig,
		IReelsModel reelsModel,
		CreateTile CreateTile)
	{
		_reelsModel = reelsModel;
		_reelConfig = reelConfig;
		_tileCreateMethod = CreateTile;
	}

	public List<TumblingTile> GenerateTileList(List<TumblingTile> presentTiles, TumblingReelAnimConfig currentReelAnimationConfigForReel, WinLineVO[] winLineVos, int stopIndex)
	{
		var tilesGeneratedInGenerateTileList = new List<TumblingTile>();

		// Rows on this reel hit by any win line, where x is the reel index and y the row;
		// duplicates across lines are dropped. The query is deferred, so every later use runs it
		// again.
		IEnumerable<int> tileIndexesDestroyedOnWin = winLineVos.SelectMany(x => x.WinCoordinates).Where(x => x.x == _reelConfig.Index).Select(x => (int)x.y).Distinct();
		if (tileIndexesDestroyedOnWin.Any())
		{
			// A tile's position in presentTiles is its row, which is matched against the hit rows.
			var tilesDestroyedOnWin = presentTiles.Where((x, index) => tileIndexesDestroyedOnWin.Contains(index)).ToList();

			// Order matters: new tiles come first, then survivors above the highest hit row,
			// because the delay loop below gives earlier entries longer delays.
			tilesGeneratedInGenerateTileList.AddRange(CreateNewTilesThatNeedToFall(stopIndex, tileIndexesDestroyedOnWin));
			tilesGeneratedInGenerateTileList.AddRange(CalculateFinalPositionOfTilesPresentThatNeedToFall(presentTiles, tileIndexesDestroyedOnWin));

			for (var i = 0; i < tilesGeneratedInGenerateTileList.Count; i++)
			{
				// Example: two new tiles and two shifted ones get delays of 3, 2, 1 and 0 times
				// symbolFallDelayMultiplier, so the last entry moves first.
				tilesGeneratedInGenerateTileList[i].DelayToMove = (tilesGeneratedInGenerateTileList.Count - i - 1) * currentReelAnimationConfigForReel.symbolFallDelayMultiplier;
			}

			// Added after the delay loop. These tiles lie below the highest hit row and stay where
			// they are.
			tilesGeneratedInGenerateTileList.AddRange(AddTilesThatDoNotNeedToMoveToList(presentTiles, tileIndexesDestroyedOnWin));

			RemoveTilesDestroyedOnWin(tilesDestroyedOnWin);

			return tilesGeneratedInGenerateTileList;
		}

		// With no hits on this reel, the same list comes back with every tile marked as still.
		foreach (var tumblingTile in presentTiles)
		{
			tumblingTile.NeedToMove = false;
		}

		return presentTiles;
	}

	public List<TumblingTile> CreateTileListForNormalSpin(TumblingReelAnimConfig currentReelAnimationConfigForReel, int stop, Action<int, ITileView> OnTileCreated)
	{
		var normalSpinTileList = new List<TumblingTile>();
		for (var i = 0; i < _reelConfig.TilesCount; i++)
		{
			var symbol = _reelsModel.GetSymbolOnReel(_reelConfig.Index, stop + i);
			var wrappedIndex = WrapIndex(stop + i);

			var indexInScene = i - _reelConfig.TilesCount;

			var tileView = CreateTile(symbol, wrappedIndex);

			// Example with TilesCount 3 and HeightMultiplier 1: tile 0 starts at 2 and ends at -1,
			// and tile 2 starts at 0 and ends at -3, so every tile drops by TilesCount. Delays of
			// 2, 1 and 0 multipliers make the last tile move first.
			tileView.Position = -(indexInScene + tileView.Info.HeightMultiplier);
			var tumblingTile = new TumblingTileBuilder()
				.WithDelayToMove((_reelConfig.TilesCount - i - 1) * currentReelAnimationConfigForReel.symbolFallDelayMultiplier)
				.WithFinalPosition(-(indexInScene + tileView.Info.HeightMultiplier + _reelConfig.TilesCount))
				.WithTileView(tileView)
				.Build();

			tumblingTile.NeedToMove = true;
			normalSpinTileList.Add(tumblingTile);

			OnTileCreated.Invoke(_reelConfig.Index, tileView);
		}

		return normalSpinTileList;
	}

	public List<TumblingTile> InitializeReelsToStop(int stop, Action<int, ITileView> OnTileCreated)
	{
		var normalSpinTileList = new List<TumblingTile>();
		for (var i = 0; i < _reelConfig.TilesCount; i++)
		{
			var symbol = _reelsModel.GetSymbolOnReel(_reelConfig.Index, stop + i);
			// The view gets the wrapped index, while the model is asked with the unwrapped stop +
			// i.
			var wrappedIndex = WrapIndex(stop + i);

			var indexInScene = i - _reelConfig.TilesCount;

			var tileView = CreateTile(symbol, wrappedIndex);

			// This is the spot where a normal spin ends, -(i + HeightMultiplier). NeedToMove stays
			// false, so Move returns at once.
			var position = -(indexInScene + tileView.Info.HeightMultiplier + _reelConfig.TilesCount);
			tileView.Position = position;

			var tumblingTile = new TumblingTileBuilder()
				.WithTileView(tileView)
				.Build();

			tumblingTile.FinalPosition = position;
			tumblingTile.IsFinished = true;
			tumblingTile.IsStopped = true;

			normalSpinTileList.Add(tumblingTile);

			OnTileCreated.Invoke(_reelConfig.Index, tileView);
		}

		return normalSpinTileList;
	}

	private List<TumblingTile> AddTilesThatDoNotNeedToMoveToList(List<TumblingTile> presentTiles, IEnumerable<int> tileIndexesDestroyedOnWin)
	{
		var tilesThatDoNotNeedToMove = new List<TumblingTile>();
		// Starts after the highest hit row; nothing is removed below these tiles, so nothing
		// shifts them.
		for (var i = tileIndexesDestroyedOnWin.Max()+1; i < presentTiles.Count; i++)
		{
			var tile = presentTiles[i];
			tile.NeedToMove = false;
			tilesThatDoNotNeedToMove.Add(tile);
		}

		return tilesThatDoNotNeedToMove;
	}

	private void RemoveTilesDestroyedOnWin(List<TumblingTile> tilesDestroyedOnWin)
	{
		foreach (var tumblingTile in tilesDestroyedOnWin)
		{
			tumblingTile?.TileView.Remove();
		}
	}

	private List<TumblingTile> CreateNewTilesThatNeedToFall(int stopIndex, IEnumerable<int> tileIndexesDestroyedOnWin)
	{
		var tilesDestroyedOnWinAmount = tileIndexesDestroyedOnWin.Count();

		var newCreatedTiles = new List<TumblingTile>();
		for (var i = 0; i < tilesDestroyedOnWinAmount; i++)
		{
			// Reads one symbol per removed tile from stopIndex onward. The unwrapped index also
			// goes to the tile factory.
			var indexInMath = stopIndex + i;
			var symbol = _reelsModel.GetSymbolOnReel(_reelConfig.Index, indexInMath);
			var indexInScene = i - _reelConfig.TilesCount;

			var tileView = CreateTile(symbol, indexInMath);
			// Example with two hit rows and HeightMultiplier 1: tile 0 starts at 1 and ends at -1,
			// and tile 1 starts at 0 and ends at -2. The TilesCount terms in the final position
			// cancel out.
			tileView.Position = -(i - tilesDestroyedOnWinAmount + tileView.Info.HeightMultiplier);

			var tumblingTile = new TumblingTileBuilder()
				.WithFinalPosition(-(indexInScene + tileView.Info.HeightMultiplier + _reelConfig.TilesCount))
				.WithTileView(tileView)
				.Build();

			tumblingTile.NeedToMove = true;
			newCreatedTiles.Add(tumblingTile);
		}

		return newCreatedTiles;
	}

	private List<TumblingTile> CalculateFinalPositionOfTilesPresentThatNeedToFall(List<TumblingTile> presentTiles, IEnumerable<int>
		tileIndexesDestroyedOnWin)
	{
		var reused = new List<TumblingTile>();
		// Survivors above the highest hit row, excluding the hit rows. Example: hits {1, 3} leave
		// rows 0 and 2. Row 0 has two hits below it and drops 2; row 2 has one and drops 1.
		foreach (var indexThatNeedToMove in Enumerable.Range(0, tileIndexesDestroyedOnWin.Max()).Where(x => !tileIndexesDestroyedOnWin.Contains(x)))
		{
			var numberOfTilesThatWillFallAfterIt = tileIndexesDestroyedOnWin.Count(x => indexThatNeedToMove < x);

			var tumblingTile = presentTiles[indexThatNeedToMove];

			// Reset clears the stopped and finished flags so Move runs the fall and bounce again.
			// FinalPosition is shifted from its previous value, not recomputed.
			tumblingTile.Reset();
			tumblingTile.FinalPosition -= numberOfTilesThatWillFallAfterIt;
			tumblingTile.NeedToMove = true;

			reused.Add(tumblingTile);
		}

		return reused;
	}

	private ITileView CreateTile(string symbol, int indexInMath)
	{
		var tileView = _tileCreateMethod.Invoke(symbol, indexInMath);
		// Every created view is given the reel's tile count here.
		tileView.ReelTileCount = _reelConfig.TilesCount;
		return tileView;
	}

	public TumblingTile CreateTileOnPosition(string symbol, int index)
	{
		var indexInScene = index - _reelConfig.TilesCount;

		// The factory gets index 0 here; the row only sets the resting position.
		var tileView = CreateTile(symbol, 0);
		var position = -(indexInScene + tileView.Info.HeightMultiplier + _reelConfig.TilesCount);
		tileView.Position = position;

		var tumblingTile = new TumblingTileBuilder()
			.WithTileView(tileView)
			.Build();

		tumblingTile.FinalPosition = position;
		tumblingTile.IsFinished = true;
		tumblingTile.IsStopped = true;

		return tumblingTile;
	}

	private int WrapIndex(int index)
	{
		var reelLength = _reelsModel.GetNumberOfSymbolsOnReel(_reelConfig.Index);

		// Example with 20 symbols: 23 becomes 3 and -3 becomes 17, because C# % keeps the sign of
		// the dividend.
		var wrappedIndex = index % reelLength;
		if (wrappedIndex < 0)
		{
			wrappedIndex = wrappedIndex + reelLength;
		}

		return wrappedIndex;
	}
}
}
