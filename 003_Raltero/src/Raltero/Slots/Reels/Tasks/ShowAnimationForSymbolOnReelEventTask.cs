/*
 * Waits for a chosen event on one reel, either the start of its bounce-back or the end of its
 * spin. It then animates every visible stopped tile showing the given symbol on that reel, and
 * completes once each of those tiles has finished that animation or been removed. When the task is
 * skippable, a quick-stop request from the spin scheduler stops all pending animations and
 * completes the task. The tiles still awaited are kept in _pendingTiles, which the start, skip and
 * release paths share. Each path that completes first detaches the handlers it added.
 */
using System.Collections.Generic;
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("ShowAnimationForSymbolOnReelEvent")]
    [SPKParameter("Reel index", typeof(int), Index = 0)]
    [SPKParameter("Symbol ID", typeof(string), Index = 1)]
    [SPKParameter("Animation", typeof(TileAnimation), Index = 2)]
    [SPKParameter("Trigger", typeof(AnimationReelTriggerMode), Index = 3)]
    [SPKParameter("Skippable", typeof(bool), Index = 4)]
    [SPKParameter("Has audio", typeof(bool), Index = 5)]
    [SPKParameter("Audio clip ID", typeof(string), Index = 6)]
    public class ShowAnimationForSymbolOnReelEventTask : AbstractTask
    {
        private int _reelIndex;
        private string _symbolId;
        /// <summary>
        /// Holds the animation's description string rather than the enum, because Completed reports
        /// the finished animation as a string and OnAnimationCompleted compares it against this
        /// value.
        /// </summary>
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
        /// Holds the tiles that were started but have not yet finished or been removed. The task
        /// completes when this set empties.
        /// </summary>
        private HashSet<ITileView> _pendingTiles;
        private IAudioSource _audioSource;

        public ShowAnimationForSymbolOnReelEventTask(
            int reelIndex,
            string symbolId,
            TileAnimation tileAnimation,
            AnimationReelTriggerMode animationReelTriggerMode,
            bool skippable,
            bool hasAudio,
            string audioClipId,
            IReelsGridStateModel reelsGridStateModel,
            ISpinScheduler spinScheduler,
            IVisibleStoppedTilesModel visibleStoppedTilesModel, IAudioSources audioSources, IAudioClipModel audioClipModel)
        {
            _reelIndex = reelIndex;
            _symbolId = symbolId;
            _tileAnimation = tileAnimation.GetEnumDescription();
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
            // The audio source exists only when audio is enabled. PlayAudioClip and StopAudioClip
            // check _hasAudio before touching it.
            if (_hasAudio)
            {
                _audioSource = _audioSources.GetIndependentAudioSource(null);
            }
        }

        public override void Execute()
        {
            // Emptying the set first keeps a repeated Execute from carrying tiles over from an
            // earlier run.
            _pendingTiles.Clear();
            
            // Quick stop was already asked for. Complete is called and the code returns here.
            if (_skippable && _spinScheduler.IsQuickStopRequested())
            {
                Complete();
                return;
            }
            // Skip handling is attached before the reel event handler, so a quick stop that
            // arrives while the task waits for the reel still ends it. A trigger mode other than
            // BOUNCE_BACK or REEL_STOP attaches no reel handler.
            AddSkipEventHandlers();
            if (_animationReelTriggerMode == AnimationReelTriggerMode.BOUNCE_BACK)
                AddOnBounceBackStartedEventHandlers();
            else if (_animationReelTriggerMode == AnimationReelTriggerMode.REEL_STOP)
                AddOnSpinCompletedEventHandlers();
        }


        private void OnEventStarted(int reelIndex)
        {
            // Detaching before animating means the animation starts only once, even if the reel
            // raises the event again.
            RemoveReelEventHandlers();
            StartAnimation();
        }

        private void StartAnimation()
        {
            var tiles = _visibleStoppedTilesModel.GetTilesWithSymbolIDOnReel(_reelIndex, _symbolId);

            if (tiles.Count == 0)
            {
                //  There is a possibility that the user might flip away from in-game screen before
                //  the @StartAnimation has had an invocation. Logically, when the @tiles calculated above
                //  have a count of 0, it means that at this point in time the view port in-game is no longer
                //  visible due to SPK at some point not looking at stopped tiles and setting them in a normal state
                //  when returning to the IGS.
                RemoveSkipEventHandlers();             
                Complete();
                return;
            }

            // The set is filled before any handler is attached, so ReleaseTile can complete the
            // task only after every tile has left the set.
            _pendingTiles = new HashSet<ITileView>(tiles);
            foreach (var tile in tiles)
            {
                tile.TileAnimator.Completed += OnAnimationCompleted;
                tile.OnRemove += ReleaseTile;
                tile.TileAnimator.Animate(_tileAnimation);
                // The clip plays once per tile, so three matching tiles play it three times on the
                // same source.
                PlayAudioClip();
            }
        }

        /// <summary>
        /// Handlers are detached before STOP is sent, so stopping a tile cannot reach ReleaseTile
        /// and call Complete a second time. Complete runs once at the end, even when no tiles were
        /// pending.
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
            // Completions of any other animation on the same tile are ignored, so only the
            // animation this task started can release the tile.
            if (animation != _tileAnimation)
            {
                return;
            }

            ReleaseTile(tile);
        }

        /// <summary>
        /// This method serves as both the completion path and the OnRemove handler, so a tile taken
        /// off the reel before its animation ends still counts as done.
        /// </summary>
        private void ReleaseTile(ITileView tile)
        {
            tile.TileAnimator.Completed -= OnAnimationCompleted;
            tile.OnRemove -= ReleaseTile;
            _pendingTiles.Remove(tile);
            if (_pendingTiles.Count == 0)
            {
                // Skip handling is removed before completing, so a later quick stop cannot run
                // SkipAnimation and complete the task again.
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

        /// <summary>
        /// Both events are unsubscribed whichever one was attached, since removing a handler that
        /// is not subscribed changes nothing.
        /// </summary>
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
