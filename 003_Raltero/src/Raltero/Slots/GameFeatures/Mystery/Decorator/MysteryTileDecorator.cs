/*
 * Attaches pooled overlay views to reel tiles as the tiles are created, and later plays their
 * reveal and win animations. While subscribed and active, each new tile is checked against the
 * big-symbol area and the mystery positions for the current game mode. The big-symbol anchor tile
 * gets one BigMirrorView, other mystery tiles get small mirror views, and mystery tiles on reel 0
 * also get multiplier views when the spin carries a multiplier above 1. Each tile-to-overlay
 * mapping lives in a dictionary until the tile raises OnRemove, which sends its overlays back to
 * their pools. Reveal and ShowBigMirrorWins look those mappings up for the stopped tiles and
 * invoke their callbacks once the animations report completion.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Mystery.Config;
using Raltero.Slots.GameFeatures.Mystery.Model;
using Raltero.Slots.GameFeatures.Mystery.View;
using Raltero.Slots.GameStates;
using Raltero.Slots.Keypad.Freespins.Multiplier;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Mystery.Decorator
{
    public class MysteryTileDecorator : IMysteryTileDecorator
    {
        /// <summary>
        /// Gates OnTileCreated. It follows the last value passed to SubscribeToOnTileCreatedEvent,
        /// and Reveal clears it so no new overlays are attached once a reveal has begun.
        /// </summary>
        private bool _active;
        /// <summary>
        /// Tracks whether OnTileCreated is registered with the grid model, so repeated calls with
        /// the same value neither add a second handler nor remove one that was never added.
        /// </summary>
        private bool _subscribe;
        /// <summary>
        /// Every model lookup is keyed by this mode, so SetGameMode must be called before tiles are
        /// created for a mode.
        /// </summary>
        private GameModeEnum _gameMode;

        private readonly MysteryConfig _mirrorConfig;
        private readonly IAudioSources _audioSources;
        private readonly IBigSymbolModel _bigSymbolModel;
        private readonly IWinDataProvider _winDataProvider;
        private readonly ISpinDataProvider _spinDataProvider;
        private readonly IReelsContainerPM _reelsContainerPM;
        private readonly IReelsGridStateModel _gridStateModel;
        private readonly IMysteryRevealModel _mysteryRevealModel;
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        private GameObject MirrorPoolGO;
        private GameObject BigMirrorPoolGO;
        private GameObject MultiplierPoolGO;

        /// <summary>
        /// Count of big and small mirror reveals still running. Each completion handler decrements
        /// it, and the reveal callback fires when it reaches zero. Multipliers are not counted.
        /// </summary>
        private int _numMirrorsToReveal;
        private Action _onRevealComplete;
        private Action _onBigSymbolWinComplete;

        /// <summary>
        /// Idle big mirror views. ReturnBigMirrorToPool caps the pool at BigMirrorPoolSize and
        /// destroys any extras.
        /// </summary>
        private readonly Queue<BigMirrorView> _bigMirrorPool
            = new Queue<BigMirrorView>();

        /// <summary>
        /// Maps an anchor tile to the single big mirror parented under it. The entry is removed
        /// when that tile raises OnRemove.
        /// </summary>
        private readonly Dictionary<TileView, BigMirrorView> _tileBigMirrorMap
            = new Dictionary<TileView, BigMirrorView>();

        private readonly Queue<MultiplierTileView> _multiplierPool
           = new Queue<MultiplierTileView>();

        /// <summary>
        /// Maps a reel-0 mystery tile to its multiplier views: three for a tile three rows tall,
        /// otherwise one.
        /// </summary>
        private readonly Dictionary<TileView, List<MultiplierTileView>> _tileMultiplierMap
            = new Dictionary<TileView, List<MultiplierTileView>>();

        private readonly Queue<MysteryTileView> _mirrorPool
            = new Queue<MysteryTileView>();

        /// <summary>
        /// Maps a mystery tile to its small mirror views, using the same three-or-one rule as the
        /// multiplier map.
        /// </summary>
        private readonly Dictionary<TileView, List<MysteryTileView>> _tileMirrorMap
            = new Dictionary<TileView, List<MysteryTileView>>();

        public MysteryTileDecorator(IAudioSources audioSources,
            IBigSymbolModel bigSymbolModel,
            MysteryConfig mirrorConfig,
            IWinDataProvider winDataProvider,
            ISpinDataProvider spinDataProvider,
            IReelsContainerPM reelsContainerPM,
            IReelsGridStateModel gridStateModel,
            IMysteryRevealModel mysteryRevealModel,
            IVisibleStoppedTilesModel visibleStoppedTilesModel)
        {
            _audioSources = audioSources;
            _mirrorConfig = mirrorConfig;
            _bigSymbolModel = bigSymbolModel;
            _gridStateModel = gridStateModel;
            _winDataProvider = winDataProvider;
            _spinDataProvider = spinDataProvider;
            _reelsContainerPM = reelsContainerPM;
            _mysteryRevealModel = mysteryRevealModel;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        /// <summary>
        /// Collects the overlays attached to the currently stopped tiles and starts their reveal
        /// animations. It calls onCompleteAction after the last big or small mirror reports
        /// completion, or at once if there is nothing to reveal.
        /// </summary>
        public void Reveal(Action onCompleteAction)
        {
            // Stops OnTileCreated from decorating further tiles while the reveal runs. A later
            // SubscribeToOnTileCreatedEvent(true) call sets it again.
            _active = false;
            _numMirrorsToReveal = 0;
            _onRevealComplete = onCompleteAction;

            bool containsBigMirror = false;
            bool containsMirror = false;
            // A tall tile can cover several indexes and be returned for each of them, so visited
            // keeps its overlays from being added more than once.
            List<TileView> visited = new List<TileView>();
            List<BigMirrorView> bigMirrors = new List<BigMirrorView>();
            List<MysteryTileView> mirrors = new List<MysteryTileView>();
            List<MultiplierTileView> multipliers = new List<MultiplierTileView>();
            for (int i = 0; i < _visibleStoppedTilesModel.GetNumReels(); i++)
            {
                var reelTiles = _visibleStoppedTilesModel.GetTilesOnReel(i);
                for (int j = 0; j < reelTiles.Count; j++)
                {
                    var tile = reelTiles[j];
                    bool isBigMirror = _bigSymbolModel.Contains(_gameMode, i, tile.Index);
                    bool isMirror = _mysteryRevealModel.Contains(_gameMode, i, tile.Index);

                    // The flags are set before the filter below, so a mystery position under the
                    // big symbol still counts toward containsMirror and the reveal sound.
                    containsBigMirror |= isBigMirror;
                    containsMirror |= isMirror;

                    // Do not show mirrors situated underneath a big mirror
                    if (isMirror && !isBigMirror)
                    {
                        var tileView = tile as TileView;
                        if (tileView != null && !visited.Contains(tileView))
                        {
                            visited.Add(tileView);
                            if (_tileMirrorMap.ContainsKey(tileView))
                            {
                                mirrors.AddRange(_tileMirrorMap[tileView]);
                            }
                            if (_tileMultiplierMap.ContainsKey(tileView))
                            {
                                multipliers.AddRange(_tileMultiplierMap[tileView]);
                            }
                        }
                    }
                }
            }

            // With BigSymbolModel, containsBigMirror can only be true when the bounds have a
            // value, because Contains returns false for null bounds; so .Value below is reached
            // only with bounds present.
            if (containsBigMirror)
            {
                var bigSymbolBounds = _bigSymbolModel.GetBigSymbolBounds(_gameMode);
                var tiles = _visibleStoppedTilesModel.GetTilesOnReel(bigSymbolBounds.Value.ReelMid);
                // The loop breaks after its first iteration, so only the first stopped tile of the
                // middle reel is checked for an attached big mirror.
                foreach (var tile in tiles)
                {
                    var tileView = tile as TileView;
                    if (tileView != null && _tileBigMirrorMap.ContainsKey(tileView))
                    {
                        bigMirrors.Add(_tileBigMirrorMap[tileView]);
                    }
                    break;
                }

                // Fallback: search the reel container's current tiles on the middle reel for the
                // one at IndexMid, where HandleBigMirror anchors a single-height big mirror.
                if (bigMirrors.Count == 0)
                {
                    var visibleTiles = _reelsContainerPM.GetCurrentTilesInReels();
                    foreach (var tile in visibleTiles[bigSymbolBounds.Value.ReelMid])
                    {
                        if (tile.Index == bigSymbolBounds.Value.IndexMid)
                        {
                            var tileView = tile as TileView;
                            if (tileView != null && _tileBigMirrorMap.ContainsKey(tileView))
                            {
                                bigMirrors.Add(_tileBigMirrorMap[tileView]);
                            }
                            break;
                        }
                    }
                }
            }

            if (containsMirror)
            {
                // The sound variant depends on whether the current spin has a win. A null clip
                // means nothing is played.
                var soundClip = _mirrorConfig.RevealSound(_winDataProvider.HasWin());
                if (soundClip != null)
                {
                    _audioSources.SoundEffects.PlayOneShot(soundClip.AudioClip, soundClip.Volume);
                }
            }

            // Example: two small mirror views plus one big mirror give 3, and the callback runs
            // when the third completion handler brings the count to 0.
            _numMirrorsToReveal = mirrors.Count + bigMirrors.Count;
            if (_numMirrorsToReveal > 0)
            {
                if (bigMirrors.Count > 0)
                {
                    foreach (var bigMirror in bigMirrors)
                    {
                        // Each handler unsubscribes itself on completion, so a pooled view that is
                        // revealed again later does not decrement the counter twice.
                        bigMirror.OnRevealCompleted += OnBigMirrorRevealComplete;
                        bigMirror.Reveal(_bigSymbolModel.GetBigSymbolBounds(_gameMode));
                    }
                }
                if (mirrors.Count > 0)
                {
                    foreach (var mirror in mirrors)
                    {
                        mirror.OnRevealCompleted += OnSmallMirrorRevealComplete;
                        mirror.Reveal();
                    }
                }
                if (multipliers.Count > 0)
                {
                    foreach (var multiplier in multipliers)
                    {
                        // Multiplier views are only flagged here; the counter does not wait for
                        // them.
                        multiplier.Reveal = true;
                    }
                }
            }
            else
            {
                _onRevealComplete?.Invoke();
            }
        }

        public void SetGameMode(GameModeEnum gameMode)
        {
            _gameMode = gameMode;
        }

        /// <summary>
        /// Enables or disables decoration. The first switch to on fills all three pools up to their
        /// configured sizes and then registers OnTileCreated. Switching off unregisters the handler
        /// but leaves the pooled views in place.
        /// </summary>
        public void SubscribeToOnTileCreatedEvent(bool subcribe)
        {
            _active = subcribe;
            if (_subscribe == subcribe)
            {
                // only allow one subscription
                return;
            }
            // set new value only if we actually change it due to just being lazy
            else if (_subscribe = subcribe)
            {
                // Each new instance goes through the return method, so it is parented under the
                // pool object and reset exactly like a recycled view.
                while (_bigMirrorPool.Count < _mirrorConfig.BigMirrorPoolSize)
                {
                    // will put into queue as long as we're below max pool size
                    ReturnBigMirrorToPool(_mirrorConfig.BigMirrorPrefab());
                }
                while (_mirrorPool.Count < _mirrorConfig.SmallMirrorPoolSize)
                {
                    // will put into queue as long as we're below max pool size
                    ReturnSmallMirrorToPool(_mirrorConfig.SmallMirrorPrefab());
                }
                while (_multiplierPool.Count < _mirrorConfig.MultiplierPoolSize)
                {
                    // will put into queue as long as we're below max pool size
                    ReturnMultiplierToPool(_mirrorConfig.MultiplierPrefab());
                }

                _gridStateModel.AddOnTileCreatedEvent(OnTileCreated);
            }
            else
            {
                _gridStateModel.RemoveOnTileCreatedEvent(OnTileCreated);
            }
        }

        /// <summary>
        /// Picks the overlay for a new tile by its position. The big-symbol area takes precedence,
        /// so a position inside it gets no small mirror even if the mystery model lists it.
        /// </summary>
        private void OnTileCreated(int reel, ITileView tile)
        {
            if (!_active)
            {
                return;
            }

            int index = tile.Index;
            if (_bigSymbolModel.Contains(_gameMode, reel, index))
            {
                HandleBigMirror(tile, reel, index);
            }
            else if (_mysteryRevealModel.Contains(_gameMode, reel, index))
            {
                HandleSmallMirror(tile);
                // Only reel 0 gets multiplier overlays.
                if (reel == 0)
                {
                    HandleMultiplier(tile);
                }
            }
        }

        private void OnBigMirrorRevealComplete(BigMirrorView bigMirrorView)
        {
            bigMirrorView.OnRevealCompleted -= OnBigMirrorRevealComplete;
            // The pre-decrement with <= 0 fires the callback on the completion that brings the
            // count to zero.
            if (--_numMirrorsToReveal <= 0)
            {
                _onRevealComplete?.Invoke();
            }
        }

        private void OnSmallMirrorRevealComplete(MysteryTileView mysteryTile)
        {
            mysteryTile.OnRevealCompleted -= OnSmallMirrorRevealComplete;
            if (--_numMirrorsToReveal <= 0)
            {
                _onRevealComplete?.Invoke();
            }
        }

        /// <summary>
        /// Plays the win animation of the first big mirror found on the stopped tiles of the middle
        /// reel, and calls onCompleteAction when that animation finishes. With no bounds, or no
        /// attached mirror, the action runs immediately.
        /// </summary>
        public void ShowBigMirrorWins(Action onCompleteAction)
        {
            _onBigSymbolWinComplete = onCompleteAction;
            var bigSymbolBounds = _bigSymbolModel.GetBigSymbolBounds(_gameMode);
            if (bigSymbolBounds.HasValue)
            {
                var visibleTiles = _visibleStoppedTilesModel.GetTilesOnReel(bigSymbolBounds.Value.ReelMid);
                foreach (var tile in visibleTiles)
                {
                    var tileView = tile as TileView;
                    // Unity's bool conversion also rejects a tile whose object has already been
                    // destroyed.
                    if (tileView && _tileBigMirrorMap.ContainsKey(tileView))
                    {
                        var bigMirror = _tileBigMirrorMap[tileView];
                        bigMirror.OnWinCompleted += OnBigMirrorWinCompleted;
                        bigMirror.ShowWin(_bigSymbolModel.GetBigSymbolBounds(_gameMode));
                        return;
                    }
                }
            }

            _onBigSymbolWinComplete?.Invoke();
        }

        private void OnBigMirrorWinCompleted(BigMirrorView bigMirrorView)
        {
            bigMirrorView.OnWinCompleted -= OnBigMirrorWinCompleted;
            _onBigSymbolWinComplete?.Invoke();
        }

        /// <summary>
        /// Attaches one big mirror to the anchor tile of the big-symbol area. It is called only
        /// from OnTileCreated after Contains succeeded, so the bounds have a value.
        /// </summary>
        private void HandleBigMirror(ITileView tile, int reel, int index)
        {
            var tileView = tile as TileView;
            if (!tileView)
            {
                return;
            }

            var bigMirrorBounds = _bigSymbolModel.GetBigSymbolBounds(_gameMode).Value;
            // The anchor is on the middle reel: at IndexMid for a single-height tile, or at
            // IndexMax for a taller one. With the free-spins bounds (1, 3, 0, 2) that is reel 2
            // index 1, or reel 2 index 2 for a tall tile.
            if ((reel == bigMirrorBounds.ReelMid && index == bigMirrorBounds.IndexMid && tile.Info.HeightMultiplier == 1)
                || (reel == bigMirrorBounds.ReelMid && index == bigMirrorBounds.IndexMax && tile.Info.HeightMultiplier > 1))
            {
                BigMirrorView bigMirror = GetBigMirrorFromPool();
                // This OnRemove subscription is what later returns the mirror to the pool when the
                // tile leaves the grid.
                tileView.OnRemove += OnBigMirrorTileRemoved;
                bigMirror.AnchorTileView = tile;
                bigMirror.transform.SetParent(tileView.transform);
                bigMirror.transform.localPosition = Vector3.zero;
                _tileBigMirrorMap[tileView] = bigMirror;
            }
        }

        /// <summary>
        /// Releases the big mirror when its anchor tile is removed. It first sets the tile
        /// animator's HideBool parameter back to false.
        /// </summary>
        private void OnBigMirrorTileRemoved(ITileView tile)
        {
            tile.OnRemove -= OnBigMirrorTileRemoved;
            if (tile.TileAnimator.Animator)
            {
                tile.TileAnimator.Animator.SetBool("HideBool", false);
            }

            var tileView = tile as TileView;
            if (tileView && _tileBigMirrorMap.ContainsKey(tileView))
            {
                var mirror = _tileBigMirrorMap[tileView];
                _tileBigMirrorMap.Remove(tileView);
                ReturnBigMirrorToPool(mirror);
            }
        }

        private BigMirrorView GetBigMirrorFromPool()
        {
            // Reuses a pooled view when one is available, otherwise creates one from the config's
            // prefab factory. The pool size therefore limits only idle views, not how many can be
            // in use.
            return _bigMirrorPool.Count > 0 ? _bigMirrorPool.Dequeue() : _mirrorConfig.BigMirrorPrefab();
        }

        /// <summary>
        /// Parks a view under a pool object that is created on first use and puts the view back to
        /// idle. Once the pool already holds BigMirrorPoolSize views, the view is destroyed
        /// instead. A null or destroyed view is ignored.
        /// </summary>
        private void ReturnBigMirrorToPool(BigMirrorView mirror)
        {
            if (!mirror)
            {
                return;
            }

            if (BigMirrorPoolGO == null)
            {
                BigMirrorPoolGO = _mirrorConfig.GameObject("Big Mirror Pool");
                BigMirrorPoolGO.transform.position = new Vector3(15f, 0f, 0f);
            }

            if (_bigMirrorPool.Count < _mirrorConfig.BigMirrorPoolSize)
            {
                mirror.transform.SetParent(BigMirrorPoolGO.transform);
                mirror.transform.localPosition = Vector3.zero;
                mirror.Idle();
                _bigMirrorPool.Enqueue(mirror);
            }
            else
            {
                UnityEngine.Object.Destroy(mirror.gameObject);
            }
        }

        private bool IsBigSymbol(int reel, int index)
        {
            return _bigSymbolModel.Contains(_gameMode, reel, index);
        }

        /// <summary>
        /// Adds multiplier overlays to a reel-0 mystery tile when the current spin result carries a
        /// multiplier above 1 in its game-specific values. With no spin result, no value, or a
        /// value of 1 or less, nothing is attached and no OnRemove handler is added.
        /// </summary>
        private void HandleMultiplier(ITileView tile)
        {
            if (_spinDataProvider.CurrentSpinResult != null &&
                _spinDataProvider.CurrentSpinResult.GameSpecificValues[FreespinsMultiplierValues.multiplier.ToString()] != null)
            {
                // The stored value is unboxed as long and then narrowed to int for the views.
                var multiplier = (long)_spinDataProvider.CurrentSpinResult.GameSpecificValues[FreespinsMultiplierValues.multiplier.ToString()];
                if (multiplier > 1)
                {
                    var tileView = tile as TileView;
                    if (!tileView)
                    {
                        return;
                    }

                    tileView.OnRemove += OnMultiplierTileRemoved;
                    var tileInfo = tile.Info;
                    if (tileInfo.HeightMultiplier == 3)
                    {
                        List<MultiplierTileView> multipliers = new List<MultiplierTileView>(3);

                        // i runs -1, 0, 1, placing one view per row of a three-row tile. For
                        // example, with tileHeight 1.5 the offsets are -1.5, 0 and 1.5 from the
                        // tile's origin.
                        for (int i = -1; i < 2; i++)
                        {
                            MultiplierTileView multiplierInstance = GetMultiplierFromPool();
                            Vector3 localPosition = Vector3.up * (i * tileView.tileHeight);
                            multiplierInstance.transform.SetParent(tileView.transform);
                            multiplierInstance.transform.localPosition = Vector3.zero + localPosition;
                            multiplierInstance.Multiplier = (int)multiplier;
                            multipliers.Add(multiplierInstance);
                        }

                        _tileMultiplierMap[tileView] = multipliers;
                    }
                    else
                    {
                        MultiplierTileView multiplierInstance = GetMultiplierFromPool();
                        multiplierInstance.transform.SetParent(tileView.transform);
                        multiplierInstance.transform.localPosition = Vector3.zero;
                        _tileMultiplierMap[tileView] = new List<MultiplierTileView>() { multiplierInstance };
                        multiplierInstance.Multiplier = (int)multiplier;
                    }
                }
            }
        }

        /// <summary>
        /// Returns every multiplier view of a removed tile to the pool and drops the tile's map
        /// entry.
        /// </summary>
        private void OnMultiplierTileRemoved(ITileView tile)
        {
            tile.OnRemove -= OnMultiplierTileRemoved;
            var tileView = tile as TileView;
            if (!tileView || !_tileMultiplierMap.ContainsKey(tileView))
            {
                return;
            }

            var multiplierList = _tileMultiplierMap[tileView];
            foreach (var multiplier in multiplierList)
            {
                ReturnMultiplierToPool(multiplier);
            }

            _tileMultiplierMap.Remove(tileView);
        }

        /// <summary>
        /// Same reuse-or-create rule as the big mirror pool.
        /// </summary>
        private MultiplierTileView GetMultiplierFromPool()
        {
            return _multiplierPool.Count > 0 ? _multiplierPool.Dequeue() : _mirrorConfig.MultiplierPrefab();
        }

        /// <summary>
        /// Resets the value to 0 and clears Reveal, so a reused view starts hidden. Beyond
        /// MultiplierPoolSize the view is destroyed instead.
        /// </summary>
        private void ReturnMultiplierToPool(MultiplierTileView multiplier)
        {
            if (!multiplier)
            {
                return;
            }

            if (MultiplierPoolGO == null)
            {
                MultiplierPoolGO = _mirrorConfig.GameObject("Multiplier Pool");
                MultiplierPoolGO.transform.position = new Vector3(15f, 2f, 0f);
            }

            if (_multiplierPool.Count < _mirrorConfig.MultiplierPoolSize)
            {
                multiplier.transform.SetParent(MultiplierPoolGO.transform);
                multiplier.transform.localPosition = Vector3.zero;
                multiplier.Multiplier = 0;
                multiplier.Reveal = false;
                _multiplierPool.Enqueue(multiplier);
            }
            else
            {
                UnityEngine.Object.Destroy(multiplier.gameObject);
            }
        }

        /// <summary>
        /// Attaches one small mirror per row: three for a tile whose HeightMultiplier is 3,
        /// otherwise one at the tile's origin. Assigning the map entry replaces any earlier list
        /// for the same tile.
        /// </summary>
        private void HandleSmallMirror(ITileView tile)
        {
            var tileView = tile as TileView;
            if (!tileView)
            {
                return;
            }

            tileView.OnRemove += OnSmallMirrorTileRemoved;
            var tileInfo = tile.Info;
            if (tileInfo.HeightMultiplier == 3)
            {
                List<MysteryTileView> tileMirrors = new List<MysteryTileView>(3);

                for (int i = -1; i < 2; i++)
                {
                    MysteryTileView mirror = GetSmallMirrorFromPool();
                    Vector3 localPosition = Vector3.up * (i * tileView.tileHeight);
                    mirror.transform.SetParent(tileView.transform);
                    mirror.transform.localPosition = Vector3.zero + localPosition;
                    tileMirrors.Add(mirror);
                }

                _tileMirrorMap[tileView] = tileMirrors;
            }
            else
            {
                MysteryTileView mirror = GetSmallMirrorFromPool();
                mirror.transform.SetParent(tileView.transform);
                mirror.transform.localPosition = Vector3.zero;
                _tileMirrorMap[tileView] = new List<MysteryTileView>() { mirror };
            }
        }

        /// <summary>
        /// Each removal handler unsubscribes only itself, so big mirror, small mirror and
        /// multiplier cleanup run independently for the same tile.
        /// </summary>
        private void OnSmallMirrorTileRemoved(ITileView tile)
        {
            tile.OnRemove -= OnSmallMirrorTileRemoved;
            var tileView = tile as TileView;
            if (!tileView || !_tileMirrorMap.ContainsKey(tileView))
            {
                return;
            }

            var mirrors = _tileMirrorMap[tileView];
            foreach (var mirror in mirrors)
            {
                ReturnSmallMirrorToPool(mirror);
            }

            _tileMirrorMap.Remove(tileView);
        }

        private MysteryTileView GetSmallMirrorFromPool()
        {
            return _mirrorPool.Count > 0 ? _mirrorPool.Dequeue() : _mirrorConfig.SmallMirrorPrefab();
        }

        /// <summary>
        /// Same pooling rule as the big mirror pool, capped at SmallMirrorPoolSize and with its own
        /// pool object.
        /// </summary>
        private void ReturnSmallMirrorToPool(MysteryTileView mirror)
        {
            if (!mirror)
            {
                return;
            }

            if (MirrorPoolGO == null)
            {
                MirrorPoolGO = _mirrorConfig.GameObject("Mirror Pool");
                MirrorPoolGO.transform.position = new Vector3(15f, 0f, 0f);
            }

            if (_mirrorPool.Count < _mirrorConfig.SmallMirrorPoolSize)
            {
                mirror.transform.SetParent(MirrorPoolGO.transform);
                mirror.transform.localPosition = Vector3.zero;
                mirror.Idle();
                _mirrorPool.Enqueue(mirror);
            }
            else
            {
                UnityEngine.Object.Destroy(mirror.gameObject);
            }
        }
    }
}
