/*
 * Drives one reel of a tumbling slot. Configure binds it to a reel index, builds a tile generator
 * and lays out the initial stop, and it must run before any other call because _reelConfig and
 * _tiles are set there. StartSpin drops the old tiles unless the current result continues a tumble
 * or leaves free spins. StopSpin or QuickStopSpin then asks the generator for the new tile list
 * and picks which earlier win lines to refill from. Tick counts down a reel delay, moves the
 * tiles, and raises BounceBackStarted and SpinCompleted once the tiles report stopped and
 * finished. The visible tiles are registered with the stopped tiles model each time the list is
 * rebuilt or restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates;
using Raltero.Slots.Reels.Data;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles;
using UnityEngine;

namespace Raltero.Slots.Reels.Tumbling
{
    public class TumblingReelSpinningStrategy : IReelSpinningStrategy, IReelSpinEventDispatcher
    {
        /// <summary>
        /// The events start with empty handlers so they can be raised without null checks.
        /// TileAnimationCompleted has no default and is not raised in this class.
        /// </summary>
        public event Action<int> SpinCompleted = (int i) => {};
        public event Action<int> SlowDownStarted = (int i) => {};
        public event Action<int> BounceBackStarted = (int i) => {};
        public event Action TileAnimationCompleted;
        public event Action<int, ITileView> OnTileCreated = (i, tile) => { };

        public int Index => _reelConfig.Index;
        public bool IsSpinning { get; private set; }

        private float fixedTimeStep = 0.05f;

        private CreateTile _tileCreateMethod;
        private IReelConfig _reelConfig;
        private List<TumblingTile> _tiles;
        /// <summary>
        /// Symbol ids captured by SaveCurrentTilesOnReel in tile order, so that
        /// RestoreCurrentTilesOnReel can rebuild tile i at position i.
        /// </summary>
        private List<string> _savedTileIds;
        
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private IReelsGridStateModel _reelsGridStateModel;
        private ITumblingAnimationGetter _animationGetter;
        private IReelsModel _reelsModel;
        private ISpinDataProvider _spinDataProvider;
        /// <summary>
        /// Countdown in seconds before Tick starts moving tiles. CalculateStopPositions sets it
        /// from the reel's fall delay, and QuickStopSpin sets it to 0.01 times the reel index.
        /// </summary>
        private float TimeToReelStartMoving;
        private TumblingReelAnimConfig _currentReelAnimationConfigForReel;
        /// <summary>
        /// True from tile list generation until every tile reports finished. Tick does nothing
        /// while it is false.
        /// </summary>
        private bool _isTumbling;
        private TumblingReelsTilesGenerator _tumblingReelsTilesGenerator;
        private IAnimationDrivenAudioPlayerController _animationDrivenAudioPlayer;
        /// <summary>
        /// StartSpin resets this and CalculateStopPositions sets it at its end, so QuickStopSpin
        /// does not generate the tile list again when StopSpin already did.
        /// </summary>
        private bool _stopPostionsCalculated = false;

        
        public TumblingReelSpinningStrategy(
            IReelsModel reelsModel, IVisibleStoppedTilesModel visibleStoppedTilesModel, 
            IReelsGridStateModel reelsGridStateModel, ISpinDataProvider spinDataProvider,
            ITumblingAnimationGetter animationGetter, IAnimationDrivenAudioPlayerController animationDrivenAudioPlayerController)
        {
            _reelsModel = reelsModel;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _reelsGridStateModel = reelsGridStateModel;
            _spinDataProvider = spinDataProvider;
            _animationGetter = animationGetter;
            _animationDrivenAudioPlayer = animationDrivenAudioPlayerController;
        }

        public void StartSpin()
        {
            // A missing current result counts as a non-tumbling spin, so its tiles are removed.
            // When the current result tumbles, the tiles stay because the next list is generated
            // from them. Tiles also stay when the current spin leaves free spins.
            if (_spinDataProvider.CurrentSpinResult == null || _spinDataProvider.CurrentSpinResult.TumblingOccurs == false)
            {
                if (IsCurrentSpinExitFreespins() == false)
                {
                    ClearTiles();
                }
            }

            _stopPostionsCalculated = false;
        }

        private bool WasPreviousSpinTumbling()
        {
            // A null previous result counts as no tumble. The flag is read from the result's
            // WinData.
            return _spinDataProvider.PreviousSpinResult != null && _spinDataProvider.PreviousSpinResult.WinData.TumblingOccurs;
        }

        public void StopSpin(int stopIndex)
        {
            // The tile list is generated and registered before SlowDownStarted is raised, so
            // handlers of that event already find this spin's tiles in the visible stopped tiles
            // model.
            CalculateStopPositions(stopIndex);
            SlowDownStarted(_reelConfig.Index);
        }

        private void CalculateStopPositions(int stopIndex)
        {
            // The animation config is read at each stop, so a change made through the animation
            // model takes effect from the next stop.
            _currentReelAnimationConfigForReel = _animationGetter.GetCurrentReelAnimationConfigForReel(_reelConfig.Index);
            TimeToReelStartMoving = _currentReelAnimationConfigForReel.reelFallDelaySeconds;

            // The exit-free-spins case is checked first, so it wins even when the previous spin
            // also tumbled. A tumbling previous spin that entered free spins falls through to a
            // fresh tile list.
            if (WasPreviousSpinExitFreespins())
            {
                //this happens after freespins retrigger
                //exit freespins -> normal spin -> free spins retrigger
                //we need to calculate winlines from the spin that triggered the freespins
                //before the spin that free spins was exited on
                WinLineVO[] wins = _spinDataProvider.PreviousSpinResultFromFreeSpinsTrigger.WinData.WinLines;
                _tiles = _tumblingReelsTilesGenerator.GenerateTileList(_tiles, _currentReelAnimationConfigForReel, wins, stopIndex);
            }
            else if (WasPreviousSpinTumbling() && !WasPreviousSpinEnterFreespins())
            {
                //when previous spin is not free spins, winlines have happened 
                //on previous results tiles
                //then this spin tiles generating is based on tiles there
                WinLineVO[] wins = _spinDataProvider.PreviousSpinResult.WinData.WinLines;
                _tiles = _tumblingReelsTilesGenerator.GenerateTileList(_tiles, _currentReelAnimationConfigForReel, wins, stopIndex);
            }
            else
            {
                //otherwise free spins retrigger or normal spin comes in play
                //just generate new tile order
                _tiles = _tumblingReelsTilesGenerator.CreateTileListForNormalSpin(_currentReelAnimationConfigForReel, stopIndex, OnTileCreated);
            }

            // Each tile is subscribed so that it plays its land sound. OnStopped removes its own
            // handler on the first call, so each subscription plays one sound.
            foreach (var tile in _tiles)
            {
                tile.OnSymbolStopped += OnStopped;
            }
            
            IsSpinning = true;
            _isTumbling = true;
            // The final tiles are registered right away, before any tile has moved, so coordinate
            // lookups in the stopped tiles model see the landing layout.
            RebuildTilesModel(_reelConfig.Index);
            _stopPostionsCalculated = true;
        }

        private void OnStopped(TumblingTile tile)
        {
            tile.OnSymbolStopped -= OnStopped;
            // TumblingLandSoundId is indexed by reel index, and a shorter list means this reel
            // plays no sound. For example, with 3 ids, reels 0 to 2 play a sound and reel 3 and
            // above play nothing.
            if (tile.TileView.Info.TumblingLandSoundId.Count > _reelConfig.Index)
            {
                _animationDrivenAudioPlayer.PlayOneShotClip(tile.TileView.Info.TumblingLandSoundId[_reelConfig.Index]);
            }
        }

        private bool WasPreviousSpinEnterFreespins()
        {
            if (_spinDataProvider.PreviousSpinResult != null)
            {
                // Game modes are compared as enum name strings against GameState and
                // NextGameState. Entering free spins means the previous spin was not in FREESPINS
                // but its next state is.
                if (GameModeEnum.FREESPINS.ToString() != _spinDataProvider.PreviousSpinResult.GameState &&
                    GameModeEnum.FREESPINS.ToString() == _spinDataProvider.PreviousSpinResult.NextGameState)
                    return true;
            }

            return false;
        }
        
        private bool IsCurrentSpinExitFreespins()
        {
            if (_spinDataProvider.CurrentSpinResult != null)
            {
                if (GameModeEnum.FREESPINS.ToString() == _spinDataProvider.CurrentSpinResult.GameState &&
                    GameModeEnum.BASEGAME.ToString() == _spinDataProvider.CurrentSpinResult.NextGameState)
                    return true;
            }

            return false;
        }
        
        private bool WasPreviousSpinExitFreespins()
        {
            if (_spinDataProvider.PreviousSpinResult != null)
            {
                if (GameModeEnum.FREESPINS.ToString() == _spinDataProvider.PreviousSpinResult.GameState &&
                    GameModeEnum.BASEGAME.ToString() == _spinDataProvider.PreviousSpinResult.NextGameState)
                    return true;
            }

            return false;
        }

        public void ClearTiles()
        {
            // Each tile view is removed before the list is emptied. The list object itself is
            // kept, so other references to _tiles see it empty.
            foreach (var tileView in _tiles)
            {
                tileView.TileView.Remove();
            }

            _tiles.Clear();
        }

        public void SaveCurrentTilesOnReel()
        {
            _savedTileIds = _tiles.Select(x => x.TileView.SymbolId).ToList();
        }

        public void RestoreCurrentTilesOnReel()
        {
            // ClearTiles empties _tiles, so the restored tiles are appended from index 0.
            // SaveCurrentTilesOnReel must have run first, or _savedTileIds is null.
            ClearTiles();

            for (int i = 0; i < _savedTileIds.Count; i++)
            {
                _tiles.Add(_tumblingReelsTilesGenerator.CreateTileOnPosition(_savedTileIds[i], i));
            }

            _visibleStoppedTilesModel.RegisterReelInStopPosition(_reelConfig.Index, GetCurrentTiles().ToArray());
        }

        public void QuickStopSpin(int stopIndex)
        {
            // The tile list is generated here only if StopSpin has not already done so for this
            // spin.
            if (!_stopPostionsCalculated) 
                CalculateStopPositions(stopIndex);
            SlowDownStarted(_reelConfig.Index);
            // The wait is staggered by reel index. For example, reel 0 waits 0 s and reel 4 waits
            // 0.04 s.
            TimeToReelStartMoving = 0.01f * _reelConfig.Index;

            foreach (var tile in _tiles)
            {
                // Each tile jumps to its final position with no per-tile delay, and
                // BounceBackStarted is then raised directly.
                tile.DelayToMove = 0;
                tile.TileView.Position = tile.FinalPosition;
            }
            
            BounceBackStarted(_reelConfig.Index);
        }

        public void Tick(float deltaSeconds)
        {
            // If we already started spin
            if (_isTumbling)
            {
                // If tiles should still be waiting
                if (TimeToReelStartMoving > 0)
                    TimeToReelStartMoving -= deltaSeconds;
                else
                {
                    // If we are done waiting, move to the final position.
                    for (int i = 0; i < _tiles.Count; i++)
                    {
                        _tiles[i].Move(deltaSeconds, _currentReelAnimationConfigForReel);
                    }
                }

                // If all tiles have finished stop animation, start bounce back of the whole reel
                if (_tiles.All(x => x.IsStopped))
                {
                    BounceBackStarted(_reelConfig.Index);
                }

                // If all tiles have finished their animations, clear this spin
                if (_tiles.All(x => x.IsFinished))
                {
                    // Clearing _isTumbling makes later ticks no-ops, so SpinCompleted is raised
                    // once per spin.
                    _isTumbling = false;
                    IsSpinning = false;
                    SpinCompleted(_reelConfig.Index);
                }
            }
        }

        public void Configure(IReelConfig config, CreateTile tileCreateMethod, GetMaxTilesInReels getMaxTilesInReels)
        {
            // The generator needs the reel config and the tile create method, so both are stored
            // before it is built. SetInitialReelPositions in turn needs the generator.
            _tileCreateMethod = tileCreateMethod;
            _reelConfig = config;
            _tiles = new List<TumblingTile>();
            // Registers this strategy with the grid state model as the spin event dispatcher for
            // its reel index.
            _reelsGridStateModel.AddReelSpinEvents(config.Index, this);
            _tumblingReelsTilesGenerator = new TumblingReelsTilesGenerator(_reelConfig, _reelsModel, _tileCreateMethod);
            SetInitialReelPositions();
            IsSpinning = false;
        }

        private void SetInitialReelPositions()
        {
            // Initial reel stops are indexed by reel index. This reel's entry chooses the starting
            // tile layout.
            int index = _reelsModel.GetInitialReelStops()[_reelConfig.Index];
            _tiles = _tumblingReelsTilesGenerator.InitializeReelsToStop(index, OnTileCreated);
        }

        public void Update()
        {
            
        }

        public void ForceUpdateToIndex(int index)
        {
            ClearTiles();
            // The old tile views are removed first, then a new list is laid out at the given stop
            // index.
            _tiles = _tumblingReelsTilesGenerator.InitializeReelsToStop(index, OnTileCreated);
        }

        public void RebuildTilesModel(int reelStopIndex)
        {
            // Registers the current tile views, in list order, as this reel's visible stopped
            // tiles.
            _visibleStoppedTilesModel.RegisterReelInStopPosition(_reelConfig.Index, GetCurrentTiles().ToArray());
        }

        public void AddCreateTileCondition(Func<int, int, bool> condition)
        {
        }

        public List<ITileView> GetCurrentTiles()
        {
            return _tiles.Select(x => x.TileView).ToList();
        }
    }
}
