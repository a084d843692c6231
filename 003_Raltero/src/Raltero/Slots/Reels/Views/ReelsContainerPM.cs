/*
 * Coordinates every registered reel. It records each reel's grid and world positions, creates and
 * configures one spinning strategy per reel index, and ticks them all with the same frame delta.
 * Start spins every reel and plays its spin sound. RequestStop and RequestQuickStop pass each reel
 * its stop index; a quick stop asked for before the result arrives is held until RequestStop.
 * Completed is raised only once no reel is spinning, and that also clears the stop flags.
 * RegisterTileConfig must be called before RegisterReel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Modules.Games;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Fastplay;
using Raltero.Slots.GameStates;
using Raltero.Slots.RalteroTime;
using Raltero.Slots.Reels.Data;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views.Exceptions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Data;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Reels.Views
{
    public class ReelsContainerPM : IReelsContainerPM, ISpinScheduler, ITickable, IDisposable
    {
        /// <summary>
        /// Keyed by reel index; registering the same index twice makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        private Dictionary<int, IReelSpinningStrategy> reelSpinningStrategies = new Dictionary<int, IReelSpinningStrategy>();

        public event Action ReelsRegistered = () => { };

        [Inject] protected ITilesGridInfoModel tilesGridInfoModel;
        [Inject] protected IFactory<IReelSpinningStrategy> reelAnimationStrategyFactory;
        [Inject] protected ITime time;
        [Inject] protected IReelsGridStateModel reelGridStateModel;
        [Inject] protected IReelsAnimationChanger animModel;
        [Inject] protected IAudioClipModel audioModel;
        [Inject] protected IAudioSources audioSources;
        [Inject] protected PublishSlamStopEvent SlamStopAnalyticsDelegate;

        [Inject] protected IReelsModel reelsModel;
        [Inject] protected bool useFreeSpinsSounds;

        [Inject] protected ISpinDataProvider SpinDataProvider;

        TileConfigVO tileConfigVO;

        int reelTileAnimationCompletedCount;

        bool isReadyToRegister;
        int tilesToAnimate;

        bool isSpinning;

        /// <summary>
        /// Set by RequestQuickStop during a spin and cleared when all reels complete; RequestStop
        /// checks it to choose a quick stop.
        /// </summary>
        bool _quickStopRequested;
        /// <summary>
        /// True once StopReels has sent stop indexes, which lets a later quick stop reuse
        /// requestedStops.
        /// </summary>
        bool stopRequested;
        int[] requestedStops;
        int maxTilesInReel;

        /// <summary>
        /// Reports whether the last stop went through QuickStopReels; RequestStop clears it first.
        /// </summary>
        bool _wasQuickStopRequested;

        public event Action Completed;
        public event Action Started;
        public event Action<List<string>> DimmingSymbolsRequested;
        public event Action AnimationCompleted;
        public event Action ReadyToRegister;
        public event Action QuickStopRequested;

        public void Init()
        {
            // Marks the container ready and clears the spin flags before ReadyToRegister is
            // raised.
            isReadyToRegister = true;
            isSpinning = false;
            _quickStopRequested = false;
            ReadyToRegister?.Invoke();
        }

        public bool IsReadyToRegister => isReadyToRegister;

        public void ClearTiles()
        {
            foreach (var pair in reelSpinningStrategies)
            {
                pair.Value.ClearTiles();
            }
        }

        public void SaveCurrentTilesOnReels() 
        {
            foreach (var pair in reelSpinningStrategies)
            {
                pair.Value.SaveCurrentTilesOnReel();
            }
        }

        public void RestoreSavedCurrentTilesOnReels()
        {
            foreach (var pair in reelSpinningStrategies)
            {
                pair.Value.RestoreCurrentTilesOnReel();
            }
        }

        public bool WasQuickStopRequested()
        {
            return _wasQuickStopRequested;
        }

        public void Start()
        {
            foreach (var pair in reelSpinningStrategies)
            {
                var spinningStrategy = pair.Value;
                spinningStrategy.StartSpin();
                PlaySpinningSound(spinningStrategy);
            }
            isSpinning = true;
            Started?.Invoke();
        }

        private void PlaySpinningSound(IReelSpinningStrategy spinningStrategy)
        {
            // The free spins clip is used only when this option is on and the next game state
            // string equals the FREESPINS name. Either way the reel index is cast to the clip
            // enum.
            if (useFreeSpinsSounds)
            {
                if (SpinDataProvider.NextGameState == GameModeEnum.FREESPINS.ToString())
                {
                    audioSources.SoundEffects.PlayOneShot(audioModel.GetAudioClip((FSReelSFXSpin)spinningStrategy.Index));
                    return;
                }
            }
            audioSources.SoundEffects.PlayOneShot(audioModel.GetAudioClip((ReelSFXSpin)spinningStrategy.Index));
        }

        public void RequestStop(SpinResultVO spinResult)
        {
            _wasQuickStopRequested = false;
            requestedStops = spinResult.ReelStops;
            // A quick stop asked for earlier in this spin is carried out as soon as the stops are
            // known.
            if (_quickStopRequested)
            {
                QuickStopReels(requestedStops);
            }
            else
            {
                StopReels(requestedStops);
            }
        }

        public void RequestQuickStop()
        {
            // Ignored when no spin is running. Before stop indexes exist, only the flag is set,
            // and RequestStop then performs the quick stop.
            if (isSpinning)
            {
                _quickStopRequested = true;

                QuickStopRequested?.Invoke();

                if (stopRequested)
                {
                    QuickStopReels(requestedStops);
                }
            }
        }

        public bool IsSpinning()
        {
            return isSpinning;
        }

        public bool IsQuickStopRequested()
        {
            return _quickStopRequested;
        }

        void StopReels(int[] reelStops)
        {
            stopRequested = true;
            foreach (var pair in reelSpinningStrategies)
            {
                var strategy = pair.Value;
                // reelStops is indexed by each reel's own Index, so it needs an entry for every
                // registered index.
                var stop = reelStops[strategy.Index];
                strategy.StopSpin(stop);
            }
        }

        void QuickStopReels(int[] reelStops)
        {
            _wasQuickStopRequested = true;
            if (isSpinning)
            {
                SlamStopAnalyticsDelegate.Invoke();

                // The shared config switches to QUICKSTOP before any reel is told to stop.
                animModel.ChangeAnimationConfig(ReelAnimationConfig.QUICKSTOP);

                foreach (var pair in reelSpinningStrategies)
                {
                    pair.Value.QuickStopSpin(reelStops[pair.Value.Index]);
                }
            }
        }

        public List<List<ITileView>> GetCurrentTilesInReels()
        {
            return reelSpinningStrategies.Values
                .Select((x) => x.GetCurrentTiles())
                .ToList();
        }

        /// <summary>
        /// Throws NoTileConfigSetupException unless RegisterTileConfig ran first.
        /// CreateSpinningStrategy must come before the SpinCompleted subscription, because
        /// configuring the strategy is what registers its spin events in the grid state model.
        /// </summary>
        public void RegisterReel(IReelConfig reelConfig, Vector3 reelPosition, CreateTile createTileMethod)
        {
            if (tileConfigVO == null)
            {
                throw new NoTileConfigSetupException("You need to setup the tile config befor register reels");
            }

            tilesGridInfoModel.RegisterReelTileCount(reelConfig.Index, reelConfig.TilesCount);
            RegisterTileWorldPositions(reelConfig, reelPosition);
            RegisterReelWorldPosition(reelConfig, reelPosition);

            CreateSpinningStrategy(reelConfig, createTileMethod);

            reelGridStateModel.GetReelSpinEvents(reelConfig.Index).SpinCompleted += OnReelSpinCompleted;
        }

        void RegisterTileWorldPositions(IReelConfig reelConfig, Vector3 reelPosition)
        {
            var index = reelConfig.Index;
            var tileHeight = reelConfig.HasCustomTileHeight ? reelConfig.CustomTileHeight : tileConfigVO.TileHeight;
            for (var tilePositionInReel = 0; tilePositionInReel < reelConfig.TilesCount; tilePositionInReel++)
            {
                var x = reelPosition.x;
                // Row centres follow y = reelY - row * h - h / 2 - h. With h 2 and reelY 0, rows
                // 0, 1 and 2 get -3, -5 and -7.
                var y = reelPosition.y + (-tilePositionInReel * tileHeight) - (tileHeight / 2f) - 1f*tileHeight;
                
                var gridPosition = new Vector2(index, tilePositionInReel);
                var worldPosition = new Vector2(x, y);

                tilesGridInfoModel.RegisterTileWorldPosition(gridPosition, worldPosition);
            }
        }

        void RegisterReelWorldPosition(IReelConfig reelConfig, Vector3 reelPosition)
        {
            var tileHeight = reelConfig.HasCustomTileHeight ? reelConfig.CustomTileHeight : tileConfigVO.TileHeight;

            // The centre lies half of TilesCount + 2 cells below the origin: with 3 tiles and
            // height 2 that is 2.5 * 2 = 5, which is the centre of row 1.
            var numberOfCells = reelConfig.TilesCount + 2;
            var numberOfCellsOnTop = numberOfCells / 2f;
            var displacement = -(numberOfCellsOnTop * tileHeight);

            var y = reelPosition.y + displacement;

            var x = reelPosition.x;

            tilesGridInfoModel.RegisterReelCenterPointWorldPosition(
                (uint)reelConfig.Index,
                new Vector2(x, y)
            );
        }

        void CreateSpinningStrategy(IReelConfig reelConfig, CreateTile createTileMethod)
        {
            var spinningStrategy = reelAnimationStrategyFactory.Create();
            reelSpinningStrategies.Add(reelConfig.Index, spinningStrategy);
            
            spinningStrategy.Configure(
                reelConfig,
                createTileMethod,
                () => {
                    return maxTilesInReel;
                }
            );

            if (reelConfig.TilesCount > maxTilesInReel)
            {
                maxTilesInReel = reelConfig.TilesCount;
            }
        }

        public void RefreshReel(IReelConfig reelConfig)
        {
            // Throws KeyNotFoundException for an index that was never registered.
            reelSpinningStrategies[reelConfig.Index].Update();
        }

        /// <summary>
        /// Rebuilds each reel's tiles at its stop index without animating.
        /// </summary>
        public void ForceReelStops(int[] reelStops)
        {
            foreach (var pair in reelSpinningStrategies)
            {
                var reelStrategyIndex = pair.Value.Index;

                pair.Value.ForceUpdateToIndex(reelStops[reelStrategyIndex]);
            }
        }

        /// <summary>
        /// Only republishes the visible tiles for the given stops; tile positions are untouched.
        /// </summary>
        public void RestoreTilesModel(int[] reelStops)
        {
            foreach (var pair in reelSpinningStrategies)
            {
                var reelStrategyIndex = pair.Value.Index;

                pair.Value.RebuildTilesModel(reelStops[reelStrategyIndex]);
            }
        }

        public void Tick()
        {
            // One delta is read per frame and shared, so every reel advances by the same time.
            var deltaSeconds = time.GetTimeDeltaInSeconds();

            foreach (var strategy in reelSpinningStrategies.Values)
            {
                strategy.Tick(deltaSeconds);
            }
        }

        public void RegisterTileConfig(TileConfigVO tileConfigVO)
        {
            this.tileConfigVO = tileConfigVO;

            tilesGridInfoModel.RegisterTileWidth(tileConfigVO.TileWidth);
            tilesGridInfoModel.RegisterTileHeight(tileConfigVO.TileHeight);
        }

        /// <summary>
        /// Reaches only reels already registered; each gets the same condition, which replaces its
        /// previous one.
        /// </summary>
        public void RegisterCreateTileConditionWithReels(Func<int, int, bool> condition)
        {
            foreach (var pair in reelSpinningStrategies)
            {
                pair.Value.AddCreateTileCondition(condition);
            }
        }

        public void NotifyReelsRegistered()
        {
            ReelsRegistered();
        }

        /// <summary>
        /// Called from each reel's SpinCompleted. The loop stops at the first reel still spinning,
        /// so only the last reel to finish raises Completed and resets the flags.
        /// </summary>
        public void OnReelSpinCompleted(int reelIndex)
        {
            var result = true;
            foreach (var pair in reelSpinningStrategies)
            {
                result = result && !pair.Value.IsSpinning;
                if (!result)
                {
                    break;
                }
            }

            if (result)
            {
                isSpinning = false;
                stopRequested = false;
                _quickStopRequested = false;
                Completed?.Invoke();
            }
        }

        public void OnReelTileAnimationCompleted()
        {
            // Once the count equals tilesToAnimate, both are reset, AnimationCompleted is raised
            // and this handler is removed from every reel.
            reelTileAnimationCompletedCount++;
            UnsubscribeFromReelTileAnimationCompleted();
        }

        private void UnsubscribeFromReelTileAnimationCompleted()
        {
            if (reelTileAnimationCompletedCount == tilesToAnimate)
            {
                reelTileAnimationCompletedCount = 0;
                tilesToAnimate = 0;
                AnimationCompleted?.Invoke();
                foreach (var pair in reelSpinningStrategies)
                {
                    pair.Value.TileAnimationCompleted -= OnReelTileAnimationCompleted;
                }
            }
        }

        /// <summary>
        /// Clears the events listed here; the reel strategies are left alone.
        /// </summary>
        public void Dispose()
        {
            Completed = null;
            Started = null;
            DimmingSymbolsRequested = null;
            AnimationCompleted = null;
            ReadyToRegister = null;
            QuickStopRequested = null;
        }
    }
}
