using System;
using System.Collections.Generic;
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Tasks;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Wof3d.Reels.Tasks
{
    [SPKTask("Wof3dShowAnimationForSymbolsOnReelEvent")]
    [SPKParameter("Reel index", typeof(int), Index = 0)]
    [SPKParameter("Symbol IDs", typeof(string), Index = 1)]
    [SPKParameter("Animation", typeof(TileAnimation), Index = 2)]
    [SPKParameter("Trigger", typeof(AnimationReelTriggerMode), Index = 3)]
    [SPKParameter("Skippable", typeof(bool), Index = 4)]
    [SPKParameter("Has audio", typeof(bool), Index = 5)]
    [SPKParameter("Audio clip ID", typeof(string), Index = 6)]
    public class Wof3dShowAnimationForSymbolsOnReelEventTasks : AbstractTask
    {
        private int _reelIndex;
        private string[] _symbolIds;
        private string _tileAnimation;
        private AnimationReelTriggerMode _animationReelTriggerMode;
        private bool _skippable;
        private bool _hasAudio;
        private string _audioClipId;

        private IReelsGridStateModel _reelsGridStateModel;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private ISpinScheduler _spinScheduler;
        private IAudioSources _audioSources;
        private IAudioClipModel _audioClipModel;
        
        /// <summary>
        /// Tiles whose animation is still running; the task completes when this becomes empty.
        /// </summary>
        private HashSet<ITileView> _pendingTiles;
        private IAudioSource _audioSource;

        public Wof3dShowAnimationForSymbolsOnReelEventTasks(int reelIndex,
            string symbolIds,
            TileAnimation tileAnimation,
            AnimationReelTriggerMode animationReelTriggerMode,
            bool skippable,
            bool hasAudio,
            string audioClipId,
            IReelsGridStateModel reelsGridStateModel,
            ISpinScheduler spinScheduler,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            IAudioSources audioSources,
            IAudioClipModel audioClipModel)
        {
            _reelIndex = reelIndex;
            _symbolIds = SymbolCombinationParser.GetSymbolsPerCombination(symbolIds);
            _tileAnimation = Enumeration.GetEnumDescription(tileAnimation);
            _animationReelTriggerMode = animationReelTriggerMode;
            _skippable = skippable;
            _hasAudio = hasAudio;
            _audioClipId = audioClipId;
            _reelsGridStateModel = reelsGridStateModel;
            _spinScheduler = spinScheduler;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _audioSources = audioSources;
            _audioClipModel = audioClipModel;
            _pendingTiles = new HashSet<ITileView>();
            // The audio source is fetched once here and reused for every execution of the task.
            if (_hasAudio)
            {
                _audioSource = _audioSources.GetIndependentAudioSource();
            }
        }

        public override void Execute()
        {
            // Clears tiles left from an earlier run, since the same instance can be executed
            // again.
            _pendingTiles.Clear();

            if (_skippable && _spinScheduler.IsQuickStopRequested())
            {
                Complete();
                return;
            }
            
            // The skip handler is attached before the reel event so a quick stop during the wait
            // can still end the task.
            AddSkipEventHandlers();
                
            // Other trigger modes attach no reel handler, so the task then completes only through
            // a skip.
            if (_animationReelTriggerMode == AnimationReelTriggerMode.BOUNCE_BACK)
            {
                AddOnBounceBackStartedEventHandlers();
            }
            else if(_animationReelTriggerMode == AnimationReelTriggerMode.REEL_STOP)
            {
                AddOnSpinCompletedEventHandlers();
            }
        }

        private void OnEventStarted(int reelIndex)
        {
            // Detaches both reel events so this run starts the animation only once, whichever
            // event fired.
            RemoveReelEventHandlers();
            StartAnimation();
        }

        private void StartAnimation()
        {
            var tiles = new List<ITileView>();
            foreach (var symbolId in _symbolIds)
            {
                tiles.AddRange(_visibleStoppedTilesModel.GetTilesWithSymbolIDOnReel(_reelIndex, symbolId));
            }

            // Completes at once when none of the listed symbols are visible on the reel, since no
            // animation completion would ever arrive.
            if (tiles.Count == 0)
            {
                RemoveSkipEventHandlers();
                Complete();
                return;
            }

            _pendingTiles = new HashSet<ITileView>(tiles);

            foreach (var tile in tiles)
            {
                tile.TileAnimator.Completed += OnAnimationCompleted;
                tile.OnRemove += ReleaseTile;
                tile.TileAnimator.Animate(_tileAnimation);
                // Plays the clip once per matching tile, so several matches give overlapping
                // one-shot plays.
                PlayAudioClip();
            }
        }

        /// <summary>
        /// On quick stop, every pending tile is forced to STOP and detached before completing.
        /// Tiles are detached first so their completion events cannot call Complete a second time.
        /// </summary>
        private void SkipAnimation()
        {
            RemoveSkipEventHandlers();
            RemoveReelEventHandlers();

            if (_pendingTiles.Count != 0)
            {
                foreach (var tile in _pendingTiles)
                {
                    tile.TileAnimator.Completed -= OnAnimationCompleted;
                    tile.OnRemove -= ReleaseTile;
                    tile.TileAnimator.Animate(TileAnimation.STOP);
                    StopAudioClip();
                }

                _pendingTiles.Clear();
            }
                
            Complete();
        }

        private void OnAnimationCompleted(ITileView tile, string animation)
        {
            // Completions of other animations on the same tile are ignored; only the configured
            // animation releases it.
            if (animation != _tileAnimation)
            {
                return;
            }

            ReleaseTile(tile);
        }

        /// <summary>
        /// Called when a tile's animation completes or when the tile is removed, so a removed tile
        /// cannot keep the task waiting.
        /// </summary>
        private void ReleaseTile(ITileView tile)
        {
            tile.TileAnimator.Completed -= OnAnimationCompleted;
            tile.OnRemove -= ReleaseTile;

            _pendingTiles.Remove(tile);
            if (_pendingTiles.Count == 0)
            {
                RemoveSkipEventHandlers();
                Complete();
            }
        }

        private void AddOnBounceBackStartedEventHandlers()
        {
            _reelsGridStateModel.GetReelSpinEvents(_reelIndex).BounceBackStarted += OnEventStarted;
        }
        
        private void AddOnSpinCompletedEventHandlers()
        {
            _reelsGridStateModel.GetReelSpinEvents(_reelIndex).SpinCompleted += OnEventStarted;
        }

        private void RemoveReelEventHandlers()
        {
            _reelsGridStateModel.GetReelSpinEvents(_reelIndex).BounceBackStarted -= OnEventStarted;
            _reelsGridStateModel.GetReelSpinEvents(_reelIndex).SpinCompleted -= OnEventStarted;
        }

        private void AddSkipEventHandlers()
        {
            if (_skippable)
            {
                _spinScheduler.QuickStopRequested += SkipAnimation;
            }
        }

        private void RemoveSkipEventHandlers()
        {
            _spinScheduler.QuickStopRequested -= SkipAnimation;
        }

        private void PlayAudioClip()
        {
            if (_hasAudio)
            {
                _audioSource.PlayOneShot(_audioClipModel.GetAudioClip(_audioClipId));
            }
        }

        private void StopAudioClip()
        {
            if (_hasAudio)
            {
                _audioSource.Stop();
            }
        }
    }
}
