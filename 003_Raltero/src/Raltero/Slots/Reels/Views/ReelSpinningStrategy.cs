/*
 * Drives one reel's tiles. It keeps a linked list of tile views ordered by position and moves them
 * toward lower positions as the animation selector ticks. Tiles that pass the vanishing point are
 * dropped, and new ones are created at the top from a symbol index that counts downward. Configure
 * must run first: it builds the selector, registers this object as the reel's spin event source in
 * the grid state model and lays out the first tiles. StartSpin, StopSpin and QuickStopSpin hand
 * control to the selector, which calls back into TickMovementFunction and PrepareForStopFunction.
 * At bounce back the visible tiles are published, and SpinCompleted is raised when the selector
 * finishes.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Fastplay;
using Raltero.Slots.Reels.Data;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views.Tickers;
using Raltero.Slots.Symbols;
using Raltero.Slots.Tiles;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Reels.Views
{
    public class ReelSpinningStrategy : IReelSpinningStrategy, IReelSpinEventDispatcher, IDisposable
    {
        /// <summary>
        /// Dependencies arrive through Zenject. The last parameter defaults to ChangeOnSpinStart;
        /// any other value makes StartSpin keep whatever animation config is current.
        /// </summary>
        [Inject]
        public void Init(
            IReelsModel                 reelsModel,
            IReelsAnimationGetter       animationGetter,
            IReelsAnimationChanger      animationChanger,
            IVisibleStoppedTilesModel   visibleStoppedTilesModel,
            IReelsGridStateModel        reelsGridsStateModel,
            IFastplayModel              fastplayModel,
            IAudioSources               audioSources,
            IAudioClipModel             audioModel, 
            GameSymbolsSet              symbolSet,
            ReelChangeAnimationConfig   shouldReelsChangeAnimationConfigOnSpinStart = ReelChangeAnimationConfig.ChangeOnSpinStart)
        {
            this.reelsModel = reelsModel;
            this._animationGetter = animationGetter;
            this.fastPlayModel = fastplayModel;
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            this.reelsGridsStateModel = reelsGridsStateModel;
            this.audioSources = audioSources;
            this.audioModel = audioModel;
            this.symbolSet = symbolSet;
            this.changeAnimationConfig = shouldReelsChangeAnimationConfigOnSpinStart;
            this._animationChanger = animationChanger;
        }

        public event Action TileAnimationCompleted;

        public event Action<int> BounceBackStarted;
        public event Action<int> SlowDownStarted;
        public event Action<int> SpinCompleted;
        public event Action<int, ITileView> OnTileCreated;
        /// <summary>
        /// True from StartSpin until the selector reports completion; Configure resets it to false.
        /// </summary>
        public bool IsSpinning { get; private set; }

        IReelsModel                 reelsModel;
        IReelsAnimationGetter       _animationGetter;
        IReelsAnimationChanger      _animationChanger;
        IVisibleStoppedTilesModel   visibleStoppedTilesModel;
        IReelsGridStateModel        reelsGridsStateModel;
        IAudioSources               audioSources;
        IAudioClipModel             audioModel;
        /// <summary>
        /// Symbol index of the next tile to create. It drops by each created tile's height and is
        /// never wrapped here, so it can go negative or past the strip length.
        /// </summary>
        int                         nextTileIndex;
        /// <summary>
        /// Stored by StopSpin or QuickStopSpin, then read by the stop distance steps and by
        /// OnBounceBackStarted.
        /// </summary>
        int                         reelStopIndex;
        ReelAnimationSelector       animationSelector;
        IReelConfig                 reelConfig;
        /// <summary>
        /// First is the most recently created tile, which has the highest position; the last node
        /// has the lowest.
        /// </summary>
        LinkedList<ITileView>       tiles;
        CreateTile                  tileCreateMethod;
        IFastplayModel              fastPlayModel;
        GameSymbolsSet              symbolSet;

        public Func<int, bool> CreatTileCondition { get; set; }

        ReelChangeAnimationConfig changeAnimationConfig;

        /// <summary>
        /// Optional rule taking the reel index and the wrapped symbol index. While it returns true,
        /// CreateTilesIfNeeded keeps adding tiles even once the top is at or above zero.
        /// </summary>
        Func<int, int, bool> _createTileCondition;

        public int Index => reelConfig.Index;

        public void StopSpin(int stopIndex)
        {
            // Set before the selector is told to stop, because the selector's stop preparation
            // callback reads it.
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
            IsSpinning = true;

            // Picks the fastplay or normal config on every spin. LoadAnimationConfig is subscribed
            // to the changer's AnimationConfigChanged, which is how a new config reaches the
            // selector.
            if (changeAnimationConfig == ReelChangeAnimationConfig.ChangeOnSpinStart)
            {
                _animationChanger.ChangeAnimationConfig(fastPlayModel.IsEnabled() ? ReelAnimationConfig.FASTPLAY : ReelAnimationConfig.NORMAL);
            }

            animationSelector.StartSpin();
        }

        public void Configure(IReelConfig config, CreateTile tileCreateMethod, GetMaxTilesInReels getMaxTilesInReels)
        {
            this.tileCreateMethod = tileCreateMethod;
            this.getMaxTilesInReels = getMaxTilesInReels;
            this.reelConfig = config;
            // The list and the reel config must exist before the selector loads its config and
            // before SetInitialReelPositions creates tiles.
            tiles = new LinkedList<ITileView>();

            ConfigureAnimationSelector();
            // ReelsContainerPM later looks this registration up to subscribe to SpinCompleted.
            reelsGridsStateModel.AddReelSpinEvents(config.Index, this);
            animationSelector.BounceBackStarted += OnBounceBackStarted;
            animationSelector.SlowDownStarted += OnSlowDownStarted;

            SetInitialReelPositions();

            IsSpinning = false;
        }

        /// <summary>
        /// Discards every tile and counts down from the model's initial symbol index itself. Unlike
        /// SetInitialReelPositions, it does not add TilesCount or subtract ReelStopTargetOffset.
        /// </summary>
        public void Update()
        {
            foreach (var tile in tiles)
            {
                tile.Remove();
            }
            tiles.Clear();

            PopulateReel();
        }

        GetMaxTilesInReels getMaxTilesInReels;

        public void ForceUpdateToIndex(int index)
        {
            foreach(var tile in tiles)
            {
                tile.Remove();
            }
            tiles.Clear();

            // Example: index 10, TilesCount 3 and offset 1 start creating at 12 and count down 12,
            // 11, 10 and onward.
            ForcePopulateReelToIndex(index + reelConfig.TilesCount - reelConfig.ReelStopTargetOffset);
        }

        void ConfigureAnimationSelector()
        {
            animationSelector = new ReelAnimationSelector(TickMovementFunction, PrepareForStopFunction);

            animationSelector.SpinCompleted += OnSpinCompleted;

            _animationChanger.AnimationConfigChanged += LoadAnimationConfig;
            LoadAnimationConfig();
        }

        void PopulateReel()
        {
            nextTileIndex = reelsModel.GetInitialSymbolIndexForReel(reelConfig.Index);
            CreateTilesIfNeeded();
        }

        void ForcePopulateReelToIndex(int index)
        {
            nextTileIndex = index;
            CreateTilesIfNeeded();
        }

        /// <summary>
        /// Each new tile is placed one tile height above the current top. With TilesCount 3, an
        /// empty list and height-1 tiles, positions -4, -3, -2, -1 and 0 are filled. The loop stops
        /// at 0 because only a top below zero, or the custom condition, asks for more.
        /// </summary>
        void CreateTilesIfNeeded()
        {
            while (NeedMoreTiles())
            {
                var symbol = GetSymbol(nextTileIndex);

                // The model gets the unwrapped index, while the tile keeps the wrapped one as its
                // Index, which RebuildTilesModel searches for.
                var tile = tileCreateMethod(symbol, WrapIndex(nextTileIndex));
                this.nextTileIndex -= tile.Info.HeightMultiplier;

                tile.ReelTileCount = reelConfig.TilesCount;
                var topTilePosition = this.GetTopTilePosition();
                
                var tilePosition = topTilePosition + tile.Info.HeightMultiplier;
                tile.Position = tilePosition;
                tiles.AddFirst(tile);
                this.OnTileCreated?.Invoke(this.reelConfig.Index, tile);
            }
        }

        /// <summary>
        /// Maps any index into 0 to count - 1, even a negative one: with 20 symbols, -3 becomes 17
        /// and 45 becomes 5. A reel with zero symbols makes the modulo throw DivideByZeroException.
        /// </summary>
        int WrapIndex(int index)
        {
            var numberOfSymbolsOnReel = reelsModel.GetNumberOfSymbolsOnReel(reelConfig.Index);
            var positiveIndex = index % numberOfSymbolsOnReel;
            if (positiveIndex < 0)
            {
                positiveIndex += numberOfSymbolsOnReel;
            }
            return positiveIndex;
        }

        float GetTopTilePosition()
        {
            float topTilePosition = -(reelConfig.TilesCount + 2);
            if (tiles.First != null)
            {
                topTilePosition = tiles.First.Value.Position;
            }
            return topTilePosition;
        }

        bool NeedMoreTiles()
        {
            var reelIndex = this.Index;
            var symbolIndex = this.WrapIndex(nextTileIndex);

            // && binds tighter than ||, so this means (condition set and true) or top below zero.
            return this._createTileCondition != null && this._createTileCondition(reelIndex, symbolIndex) ||
                   GetTopTilePosition() < 0;
        }

        public void Tick(float deltaSeconds)
        {
            if (reelsModel.HasReelGridSet())
            {
                animationSelector.Tick(deltaSeconds);
            }
        }

        /// <summary>
        /// Moves in steps of at most TilesCount and refills after each step. After a refill the top
        /// tile sits at zero or above, so one step leaves it at -TilesCount or higher, above the
        /// vanishing point -(TilesCount + 2). It therefore survives, and new tiles stack on its
        /// exact fractional position. Example: 7 units with TilesCount 3 move 3, 3, then 1.
        /// </summary>
        void TickMovementFunction(float deltaDistance)
        {
            var deltaDistanceLeft = deltaDistance;
            while (deltaDistanceLeft > reelConfig.TilesCount)
            {
                MoveTiles(-reelConfig.TilesCount);
                deltaDistanceLeft -= reelConfig.TilesCount;
                CreateTilesIfNeeded();
            }

            MoveTiles(-deltaDistanceLeft);
            CreateTilesIfNeeded();
        }

        protected virtual void MoveTiles(float deltaDistance)
        {
            var node = tiles.First;
            while (node != null)
            {
                // Next is read before the tile can be removed, because LinkedList removal clears
                // the removed node's links.
                var nextNode = node.Next;

                var tile = node.Value;
                tile.Position += deltaDistance;
                RemoveTileIfNeeded(tile);

                node = nextNode;
            }
        }

        /// <summary>
        /// Rounds each tile to the nearest whole position with Mathf.Round, where halves go to the
        /// even number, so the stopped reel rests on exact rows.
        /// </summary>
        void FloorTilesPosition()
        {
            var node = tiles.First;
            while (node != null)
            {
                var nextNode = node.Next;

                var tile = node.Value;
                tile.Position = Mathf.Round(tile.Position);
                RemoveTileIfNeeded(tile);

                node = nextNode;
            }
        }

        string GetSymbol(int symbolIndex)
        {
            return reelsModel.GetSymbolOnReel(reelConfig.Index, symbolIndex);
        }

        /// <summary>
        /// The same value, -(TilesCount + 2), serves as the top of an empty reel.
        /// </summary>
        float VanishingPoint()
        {
            return -(reelConfig.TilesCount + 2);
        }

        void RemoveTileIfNeeded(ITileView tile)
        {
            if (tile.Position < VanishingPoint())
            {
                // Removes by value, searching from the front of the list.
                tiles.Remove(tile);

                tile.Remove();
            }
        }

        /// <summary>
        /// Given the time to stop, returns the distance still to travel. It also resets
        /// nextTileIndex so that the tiles created during that travel lead to the stop index. The
        /// steps must keep this order, since later ones adjust the floored distance and the index
        /// set by the jump.
        /// </summary>
        float PrepareForStopFunction(float seconds)
        {
            var distance = CalculateBaseStopDistance(seconds);
            distance = EnforceMinimumDistanceNeededToClearReels(distance);
            distance = JumpNextTileIndexUsingStopDistanceAndStopIndex(distance);
            distance = MoveNextTileIndexToNextIndexThatRepresentsTheBottomIndexOfATile(distance);
            distance = ApplyDistanceOffsetForTilePivot(distance);
            return distance;
        }

        float CalculateBaseStopDistance(float timeToStopSeconds)
        {
            // Distance of a linear slowdown from full speed to zero: 20 tiles per second over 0.5
            // seconds gives 5.
            return _animationGetter.GetCurrentReelAnimationConfigForReel(reelConfig.Index).SpinningTilesPerSecond * timeToStopSeconds / 2f;
        }

        float EnforceMinimumDistanceNeededToClearReels(float distance)
        {
            // Requires a non-empty tile list. Example: tallest reel 3 and top tile height 1 give 3
            // * 2 + 2 - 1 = 7. The delegate is read now, not at Configure.
            var minimumDistance = getMaxTilesInReels() * 2f + 2f - tiles.First.Value.Info.HeightMultiplier;
            if (distance < minimumDistance)
            {
                distance = minimumDistance;
            }
            return distance;
        }

        float JumpNextTileIndexUsingStopDistanceAndStopIndex(float distance)
        {
            // Example: stop index 10, distance 7.6 and offset 1 give distance 7 and nextTileIndex
            // 10 + 7 - 1 - 2 = 14. The dropped fraction is added back later through the top tile's
            // position.
            distance = Mathf.Floor(distance);
            var index = (int)Math.Floor(reelStopIndex + distance -
                                        reelConfig.ReelStopTargetOffset - 1f - 1f);

            nextTileIndex = index;
            return distance;
        }

        /// <summary>
        /// Acts only on known symbols taller than one cell. It walks nextTileIndex up while the
        /// next index holds the same symbol, counts the extra cells in span and adds span modulo
        /// the tile height to the distance. Example: a height-3 symbol at 14 and 15 but not 16
        /// gives span 1, nextTileIndex 15 and one more unit.
        /// </summary>
        float MoveNextTileIndexToNextIndexThatRepresentsTheBottomIndexOfATile(float distance)
        {
            var span = 0f;
            var tileId = GetSymbol(nextTileIndex);
            if (symbolSet.SymbolsMap.TryGetValue(tileId, out var id))
            {
                if (id.TileHeight <= 1)
                {
                    return distance;
                }
            }
            else
            {
                return distance;
            }

            while (tileId == GetSymbol(nextTileIndex + 1))
            {
                span += 1f;
                nextTileIndex += 1;
            }

            distance += span % id.TileHeight;

            return distance;
        }

        float ApplyDistanceOffsetForTilePivot(float distance)
        {
            // Adds the top tile's position and SlowDownTileOffset, for example 7 + 0.4 + 0.2 =
            // 7.6. Requires a non-empty tile list.
            distance += tiles.First.Value.Position;
            distance += _animationGetter.GetCurrentReelAnimationConfigForReel(reelConfig.Index).SlowDownTileOffset;
            return distance;
        }

        void LoadAnimationConfig()
        {
            var reelAnimationConfig = _animationGetter.GetCurrentReelAnimationConfigForReel(reelConfig.Index);
            animationSelector.SetAnimationConfig(reelAnimationConfig);
        }

        void OnSpinCompleted()
        {
            // Rows are snapped and IsSpinning cleared before SpinCompleted is raised, so
            // ReelsContainerPM's check of every reel sees this one as stopped.
            FloorTilesPosition();
            IsSpinning = false;
            this.SpinCompleted?.Invoke(this.reelConfig.Index);
        }

        public void OnBounceBackStarted()
        {
            // Only the reel with index 4 stops the shared sound effects source before this reel's
            // own stop sound plays below.
            if (this.reelConfig.Index == 4)
                this.audioSources.SoundEffects.Stop();

            // The visible tiles are registered before BounceBackStarted is raised, so its handlers
            // find the stopped layout already in place.
            RebuildTilesModel(reelStopIndex);
            this.BounceBackStarted?.Invoke(this.reelConfig.Index);
            this.PlayCompleteSound();
        }

        /// <summary>
        /// Creating a tile of height h with index i moves the counter to i - h, so indexes i - h +
        /// 1 to i - 1 belong to no tile. Rows mapping to them are therefore found by looking up to
        /// TilesCount indexes further. Example: stop 10 and offset 1 map three rows to 9, 10 and
        /// 11; a height-2 tile with Index 10 fills row 0 at look 1. Unmatched rows stay null.
        /// </summary>
        public void RebuildTilesModel(int reelStopIndex)
        {
            var reelInStopPosition = new ITileView[reelConfig.TilesCount];
            for (var tilePositionOnReel = 0; tilePositionOnReel < reelConfig.TilesCount; tilePositionOnReel++)
            {
                var look = 0;
                ITileView tile = null;
                for (; tile == null && look <= reelConfig.TilesCount; look++)
                {
                    var wrappedTilePosition =
                        WrapIndex(tilePositionOnReel + reelStopIndex - reelConfig.ReelStopTargetOffset + look);

                    tile = FindTileByIndex(wrappedTilePosition);
                }
                reelInStopPosition[tilePositionOnReel] = tile;
            }

            visibleStoppedTilesModel.RegisterReelInStopPosition(reelConfig.Index, reelInStopPosition);
        }

        public void AddCreateTileCondition(Func<int, int, bool> condition)
        {
            // Replaces any earlier condition rather than adding to it.
            this._createTileCondition = condition;
        }

        ITileView FindTileByIndex(int tileIndex)
        {
            foreach (var tile in tiles)
            {
                if (tileIndex == tile.Index)
                {
                    return tile;
                }
            }

            return null;
        }

        public List<ITileView> GetCurrentTiles()
        {
            // Returns a copy, top tile first.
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

        void OnSlowDownStarted()
        {
            SlowDownStarted?.Invoke(reelConfig.Index);                  
        }

        public void PlayCompleteSound()
        {
            // Casts the reel index to ReelSFXStop to pick this reel's stop clip.
            this.audioSources.SoundEffects.PlayOneShot(this.audioModel.GetAudioClip((ReelSFXStop)reelConfig.Index));
        }

        void SetInitialReelPositions()
        {
            ForceUpdateToIndex(reelsModel.GetInitialSymbolIndexForReel(reelConfig.Index));
        }

        /// <summary>
        /// Clears every event, stops LoadAnimationConfig from being called by the changer and
        /// disposes the selector. The null-conditional call lets this run before Configure.
        /// </summary>
        public void Dispose()
        {
            TileAnimationCompleted = null;
            BounceBackStarted = null;
            SlowDownStarted = null;
            SpinCompleted = null;
            OnTileCreated = null;
            this._createTileCondition = null;

            _animationChanger.AnimationConfigChanged -= LoadAnimationConfig;

            animationSelector?.Dispose();
            animationSelector = null;
        }
    }
}
