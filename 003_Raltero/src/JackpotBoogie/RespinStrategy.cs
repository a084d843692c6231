/*
 * Drives one reel's strip of tile views: a linked list of tiles moves downward as
 * ReelAnimationSelector ticks, with new tiles created above while the top tile sits below zero and
 * tiles dropped once they pass the vanishing point. To stop, it computes the remaining travel and
 * resets nextTileIndex so the tiles created during that travel carry the requested stop symbols;
 * at bounce-back the visible tiles are registered with the stopped-tiles model. During an active
 * respin step, StartSpin ignores reels missing from the free reel set that RespinsModel fills.
 * Init must run before Configure, and Configure before any spin or tick.
 */
namespace JackpotBoogie {
    using System;
	using System.Linq;
	using System.Collections.Generic;
	using Raltero.Slots.Reels;
	using Raltero.Slots.Reels.Data;
	using Raltero.Slots.Reels.Models;
	using Raltero.Slots.Reels.Modules;
	using Raltero.Slots.Reels.Views;
	using Raltero.Slots.Symbols;
	using Raltero.Slots.Tiles;
	using UnityEngine;
	using Zenject;
	using Raltero.Slots.Audio;
	using Raltero.Slots.GameFeatures.Fastplay;
	using Raltero.Slots.Services.Providers;
	using Raltero.Slots;

	public class RespinStrategy : IReelSpinningStrategy, IReelSpinEventDispatcher, IDisposable
	{
		public event Action TileAnimationCompleted;

		public event Action<int> BounceBackStarted;

		public event Action<int> SlowDownStarted;

		public event Action<int> SpinCompleted;

		public event Action<int, ITileView> OnTileCreated;

		[Inject]
		public void Init(IReelsModel reelsModel, IReelsAnimationGetter animationGetter, IReelsAnimationChanger animationChanger, IVisibleStoppedTilesModel visibleStoppedTilesModel,
			IReelsGridStateModel reelsGridsStateModel, IFastplayModel fastplayModel, IAudioSources audioSources, IAudioClipModel audioModel, GameSymbolsSet symbolSet, RespinCurrentStepConfig respinCurrentStepConfig,
			ISpinDataProvider spinDataProvider , ReelChangeAnimationConfig shouldReelsChangeAnimationConfigOnSpinStart = ReelChangeAnimationConfig.ChangeOnSpinStart)
		{
			this.reelsModel = reelsModel;
			_animationGetter = animationGetter;
			fastPlayModel = fastplayModel;
			this.visibleStoppedTilesModel = visibleStoppedTilesModel;
			this.reelsGridsStateModel = reelsGridsStateModel;
			this.audioSources = audioSources;
			this.audioModel = audioModel;
			this.symbolSet = symbolSet;

			changeAnimationConfig = shouldReelsChangeAnimationConfigOnSpinStart;
			_animationChanger = animationChanger;
			_respinCurrentStepConfig = respinCurrentStepConfig;
			_spinResult = spinDataProvider;
		}

		/// <summary>
		/// Order matters here: LoadAnimationConfig inside ConfigureAnimationSelector reads
		/// reelConfig, the selector must exist before its events are hooked, and tiles must exist
		/// before SetInitialReelPositions fills it.
		/// </summary>
		public void Configure(IReelConfig config, CreateTile tileCreateMethod, GetMaxTilesInReels getMaxTilesInReels)
		{
			this.tileCreateMethod = tileCreateMethod;
			this.getMaxTilesInReels = getMaxTilesInReels;
			reelConfig = config;

			tiles = new LinkedList<ITileView>();
			ConfigureAnimationSelector();
			
			reelsGridsStateModel.AddReelSpinEvents(config.Index, this);
			
			animationSelector.BounceBackStarted += OnBounceBackStarted;
			animationSelector.SlowDownStarted += OnSlowDownStarted;
			
			SetInitialReelPositions();
			IsSpinning = false;
		}

		public void Update()
		{
			foreach (var tile in tiles)
				tile.Remove();
			tiles.Clear();
			PopulateReel();
		}

		/// <summary>
		/// Creation is seeded at index + TilesCount - ReelStopTargetOffset, e.g. index 10,
		/// TilesCount 3 and offset 1 give 12; indices then count down as tiles stack upward.
		/// </summary>
		public void ForceUpdateToIndex(int index)
		{
			foreach (var tile in tiles)
				tile.Remove();
			tiles.Clear();
			ForcePopulateReelToIndex(index + reelConfig.TilesCount - reelConfig.ReelStopTargetOffset);
		}

		private ITileView FindTileByIndex(int tileIndex)
		{
			foreach (var tile in tiles)
				if (tileIndex == tile.Index)
					return tile;
			return null;
		}

		public Func<int, bool> CreatTileCondition { get; set; }
		
		public int Index { get { return reelConfig.Index; } }
		public bool IsSpinning { get; private set; }

		public void StopSpin(int stopIndex)
		{
			reelStopIndex = stopIndex;
			animationSelector.StopSpin();
		}

		public void QuickStopSpin(int stopIndex)
		{
			reelStopIndex = stopIndex;
			animationSelector.QuickStopSpin();
		}

		public void StartSpin()
		{
			// Reels not in the free set during an active respin step return before IsSpinning is
			// set, so they stay where they are.
			if(_respinCurrentStepConfig.IsActiveRespinStepConfig && !_respinCurrentStepConfig.freeReelIndexes.Contains(Index))
				return;
			
			IsSpinning = true;
			// Only with ChangeOnSpinStart is the config swapped on every spin: FASTPLAY when
			// fastplay is enabled, NORMAL otherwise.
			if (changeAnimationConfig == ReelChangeAnimationConfig.ChangeOnSpinStart)
			{
				var mode = fastPlayModel.IsEnabled() ? (int)ReelAnimationConfig.FASTPLAY : (int)ReelAnimationConfig.NORMAL;
			
				_animationChanger.ChangeAnimationConfig((ReelAnimationConfig) mode);
			}
			animationSelector.StartSpin();
		}

		private void ConfigureAnimationSelector()
		{
			animationSelector = new ReelAnimationSelector(TickMovementFunction, PrepareForStopFunction);
			animationSelector.SpinCompleted += OnSpinCompleted;
			_animationChanger.AnimationConfigChanged += LoadAnimationConfig;
			LoadAnimationConfig();
		}

		private void PopulateReel()
		{
			nextTileIndex = reelsModel.GetInitialSymbolIndexForReel(reelConfig.Index);
			CreateTilesIfNeeded();
		}

		private void ForcePopulateReelToIndex(int index)
		{
			nextTileIndex = index;
			CreateTilesIfNeeded();
		}

		/// <summary>
		/// Each pass stacks one tile on top. It takes the symbol at nextTileIndex, places the tile
		/// heightDelta above the current top and moves nextTileIndex down by that height. E.g. with
		/// TilesCount 3 and an empty list the top starts at -5, so height-1 tiles land at -4, -3,
		/// -2, -1 and 0, and then the loop stops.
		/// </summary>
		private void CreateTilesIfNeeded()
		{
			while (NeedMoreTiles())
			{
				var terrainKey = GetSymbol(nextTileIndex);
				var tile = tileCreateMethod(terrainKey, WrapIndex(nextTileIndex));
				var heightDelta = ChangeTileHeightIfNeeded(tile, reelConfig.Index);
				nextTileIndex -= heightDelta;
				tile.ReelTileCount = reelConfig.TilesCount;
				var topTilePosition = GetTopTilePosition() + heightDelta;
				tile.Position = topTilePosition;


				tiles.AddFirst(tile);
				OnTileCreated?.Invoke(reelConfig.Index, tile);
			}
		}

		/// <summary>
		/// When the current spin result has a picks entry, a tall tile's height is the number of
		/// indices among Index-1, Index and Index+1 that hold its symbol, e.g. 2 when only one
		/// neighbour matches; height-1 tiles stay 1. Otherwise HeightMultiplier is used.
		/// </summary>
		private int ChangeTileHeightIfNeeded(ITileView tile, int reelIndex)
		{
			// Handle Picks case
			if (_spinResult.CurrentSpinResult != null) {
				if(_spinResult.CurrentSpinResult.GameSpecificValues.ContainsKey(BonusGameValues.picks.ToString())) {
					if(tile.Info.HeightMultiplier == 1)
						return 1;
						
					int delta = 0;
					for(int i = tile.Index - 1; i < tile.Index + 2; i++) {
						if(reelsModel.GetSymbolOnReel(reelIndex, WrapIndex(i)) == tile.SymbolId) {
							delta++;
						}
					}
					
					return delta;
				}
			}

			return tile.Info.HeightMultiplier;
		} 

		/// <summary>
		/// Maps any index into 0..symbolsOnReel-1. C# % keeps the sign, hence the fix-up: -3 on a
		/// 20-symbol reel gives 17, and 45 gives 5.
		/// </summary>
		private int WrapIndex(int index)
		{
			int symbolsOnReel = reelsModel.GetNumberOfSymbolsOnReel(reelConfig.Index);

			int wrappedIndex = index % symbolsOnReel;
			if (wrappedIndex < 0)
				wrappedIndex += symbolsOnReel;

			return wrappedIndex;
		}

		private float GetTopTilePosition()
		{
			float topPosition = -(reelConfig.TilesCount + 2);
			if (tiles.First != null)
				topPosition = tiles.First.Value.Position;
			return topPosition;
		}

		private bool NeedMoreTiles()
		{
			int reelIndex = Index;
			int symbolIndex = WrapIndex(nextTileIndex);
			
			// A tile is wanted while the condition from AddCreateTileCondition returns true for
			// this reel and wrapped index, or while the top tile is still below 0.
			return (_createTileCondition != null && _createTileCondition.Invoke(reelIndex, symbolIndex)) || GetTopTilePosition() < 0;
		}

		public void Tick(float deltaSeconds)
		{
			if(reelsModel.HasReelGridSet())
				animationSelector.Tick(deltaSeconds);
		}

		private void TickMovementFunction(float deltaDistance)
		{
			float distanceToRun = deltaDistance;
			// Moves in chunks of at most TilesCount and refills after each one, so the strip is
			// restocked before it moves further; e.g. TilesCount 3 and a distance of 7.5 move 3,
			// 3, then 1.5.
			while (distanceToRun > reelConfig.TilesCount)
			{
				MoveTiles(-reelConfig.TilesCount);
				CreateTilesIfNeeded();
				distanceToRun -= reelConfig.TilesCount;
			}
			MoveTiles(-distanceToRun);
			CreateTilesIfNeeded();
		}

		protected virtual void MoveTiles(float deltaDistance)
		{
			var tileNode = tiles.First;
			while (tileNode != null)
			{
				// Next is read first because RemoveTileIfNeeded may unlink this node.
				var next = tileNode.Next;
				var tile = tileNode.Value;

				tile.Position += deltaDistance;
				RemoveTileIfNeeded(tile);
				
				tileNode = next;
			}
		}

		private void FloorTilesPosition()
		{
			var tileNode = tiles.First;
			while (tileNode != null)
			{
				var next = tileNode.Next;
				var tile = tileNode.Value;

				// Mathf.Round snaps each tile to the nearest whole position (halves go to even, so
				// 2.5 becomes 2), leaving stopped tiles on exact rows.
				tile.Position = Mathf.Round(tile.Position);
				RemoveTileIfNeeded(tile);
				
				tileNode = next;
			}
		}

		private string GetSymbol(int symbolIndex)
		{
			return reelsModel.GetSymbolOnReel(reelConfig.Index, symbolIndex);
		}

		private float VanishingPoint()
		{
			return -(reelConfig.TilesCount + 2);
		}

		private void RemoveTileIfNeeded(ITileView tile)
		{
			if (tile.Position < VanishingPoint())
			{
				tiles.Remove(tile);
				tile.Remove();
			}
		}

		/// <summary>
		/// Returns how far the reel still travels and, as a side effect, points nextTileIndex so
		/// the stop index lands in place. The order matters: the minimum is applied before
		/// flooring, the index jump uses the floored distance, the tall-tile step reads the index
		/// just set, and the pivot offset comes last.
		/// </summary>
		private float PrepareForStopFunction(float seconds)
		{
			float distance = CalculateBaseStopDistance(seconds);
			distance = EnforceMinimumDistanceNeededToClearReels(distance);
			distance = JumpNextTileIndexUsingStopDistanceAndStopIndex(distance);
			distance = MoveNextTileIndexToNextIndexThatRepresentsTheBottomIndexOfATile(distance);
			distance = ApplyDistanceOffsetForTilePivot(distance);
			return distance;
		}

		private float CalculateBaseStopDistance(float timeToStopSeconds)
		{
			// Half of speed times time is the distance of an even slowdown to zero; e.g. 20 tiles
			// per second over 0.5 s gives 5.
			return _animationGetter.GetCurrentReelAnimationConfigForReel(reelConfig.Index).SpinningTilesPerSecond * timeToStopSeconds /
			       2;
		}

		private float EnforceMinimumDistanceNeededToClearReels(float distance)
		{
			// Needs at least one tile; e.g. a maximum of 3 tiles and a top tile of height 1 give
			// 3*2+2-1 = 7.
			float minDistance = (getMaxTilesInReels() * 2.0f) + 2.0f - tiles.First.Value.Info.HeightMultiplier;
			if (distance < minDistance)
				distance = minDistance;
			return distance;
		}

		private float JumpNextTileIndexUsingStopDistanceAndStopIndex(float distance)
		{
			distance = (float)Math.Floor(distance);
			// E.g. stop index 10, distance 7 and offset 1 give 10+7-1-2 = 14 as the next symbol
			// index to create.
			int nextIndex = (int)Math.Floor(reelStopIndex + distance - reelConfig.ReelStopTargetOffset - 1 - 1);
			nextTileIndex = nextIndex;
			return distance;
		}

		private float MoveNextTileIndexToNextIndexThatRepresentsTheBottomIndexOfATile(float distance)
		{
			float steps = 0.0f;

			string symbol = GetSymbol(nextTileIndex);
			if (!symbolSet.SymbolsMap.TryGetValue(symbol, out GameSymbolId symbolInfo))
				return distance;
			
			if (symbolInfo.TileHeight <= 1)
				return distance;

			// Symbols missing from the map or one tile tall returned above. Here the loop walks up
			// while the following index holds the same symbol, then adds steps modulo TileHeight;
			// e.g. height 3 with two further matches adds 2.
			while (symbol == GetSymbol(nextTileIndex + 1))
			{
				steps++;
				nextTileIndex++;
			}
			distance += steps % symbolInfo.TileHeight;
			return distance;
		}

		private float ApplyDistanceOffsetForTilePivot(float distance)
		{
			distance += tiles.First.Value.Position;
			distance += _animationGetter.GetCurrentReelAnimationConfigForReel(reelConfig.Index).SlowDownTileOffset;
			return distance;
		}

		private void LoadAnimationConfig()
		{
			IReelSpinAnimationConfig config = _animationGetter.GetCurrentReelAnimationConfigForReel(reelConfig.Index);
			animationSelector.SetAnimationConfig(config);
		}

		private void OnSpinCompleted()
		{
			FloorTilesPosition();
			IsSpinning = false;
			SpinCompleted?.Invoke(reelConfig.Index);
		}

		public void OnBounceBackStarted()
		{
			// Only reel index 4 stops the shared SoundEffects source before its own stop clip
			// plays.
			if(reelConfig.Index == 4)
				audioSources.SoundEffects.Stop();	
			
			RebuildTilesModel(reelStopIndex);
			BounceBackStarted?.Invoke(reelConfig.Index);
			
			PlayCompleteSound();
		}

		/// <summary>
		/// For each visible row i, indices i + stop - ReelStopTargetOffset + j are tried for j =
		/// 0..TilesCount and the first tile found is kept; e.g. stop 10, offset 1 and TilesCount 3
		/// start the rows at 9, 10 and 11. A row stays null if nothing is found.
		/// </summary>
		public void RebuildTilesModel(int reelStopIndex)
		{
			ITileView[] tilesArr = new ITileView[reelConfig.TilesCount];
			for (int i = 0; i < reelConfig.TilesCount; i++) {
				int j = 0;
				ITileView foundTile = null;
				while (foundTile == null && j <= reelConfig.TilesCount)
				{
					foundTile = FindTileByIndex(WrapIndex(i + reelStopIndex - reelConfig.ReelStopTargetOffset + j));
					j++;
				}
				
				tilesArr[i] = foundTile;
			}

			visibleStoppedTilesModel.RegisterReelInStopPosition(reelConfig.Index, tilesArr);
		}

		public void AddCreateTileCondition(Func<int, int, bool> condition)
		{
			_createTileCondition = condition;
		}
		
		public List<ITileView> GetCurrentTiles()
		{
			return tiles.ToList();
		}

		public void ClearTiles()
		{
		}
		
		public void SaveCurrentTilesOnReel()
		{
		}

		public void RestoreCurrentTilesOnReel()
		{
		}

		private void OnSlowDownStarted()
		{
			SlowDownStarted?.Invoke(reelConfig.Index);
		}

		public void PlayCompleteSound()
		{
		    audioSources.SoundEffects.PlayOneShot(audioModel.GetAudioClip((ReelSFXStop)reelConfig.Index));
		}

		private void SetInitialReelPositions()
		{
			ForceUpdateToIndex(reelsModel.GetInitialSymbolIndexForReel(reelConfig.Index));
		}
		
		public void Dispose()
		{
			TileAnimationCompleted = null;
			BounceBackStarted   = null;
			SlowDownStarted     = null;
			SpinCompleted       = null;
			OnTileCreated       = null;
			_createTileCondition = null;

			if (_animationChanger != null)
				_animationChanger.AnimationConfigChanged -= LoadAnimationConfig;

			animationSelector?.Dispose();
			animationSelector = null;
		}
		
		private IReelsModel reelsModel;
		private IReelsAnimationGetter _animationGetter;
		private IReelsAnimationChanger _animationChanger;
		private IVisibleStoppedTilesModel visibleStoppedTilesModel;
		private IReelsGridStateModel reelsGridsStateModel;
		private IAudioSources audioSources;
		private IAudioClipModel audioModel;

		private RespinCurrentStepConfig _respinCurrentStepConfig;
		private ISpinDataProvider _spinResult;

		/// <summary>
		/// Symbol index for the next tile created above the strip. It counts down as tiles stack
		/// upward and can go negative, so it is wrapped before it becomes a tile's Index.
		/// </summary>
		private int nextTileIndex;
		private int reelStopIndex;
		private ReelAnimationSelector animationSelector;
		private IReelConfig reelConfig;
		/// <summary>
		/// Ordered top to bottom, because each new tile is added first at the highest position.
		/// </summary>
		private LinkedList<ITileView> tiles;
		private CreateTile tileCreateMethod;
		private GetMaxTilesInReels getMaxTilesInReels;
		private IFastplayModel fastPlayModel;
		private GameSymbolsSet symbolSet;
		private ReelChangeAnimationConfig changeAnimationConfig;

		private Func<int, int, bool> _createTileCondition;
	}
}
