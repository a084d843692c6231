/*
 * Sequence task that shows an anticipation prefab over one reel between two reel events,
 * completing when it finishes or is cut short by a quick stop. Execute either waits for the
 * trigger reel's event or shows the effect at once, and in both cases subscribes to the
 * anticipation reel's event. TriggerReelEventComplete instantiates and starts the view;
 * AnticipationReelEventComplete skips it on quick stop or finishes. Every exit goes through
 * CleanUpAndComplete, which destroys the view and drops both reel subscriptions before calling
 * Complete.
 */
using System;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Anticipation;
using Raltero.Slots.GameFeatures.Anticipation.Tasks;
using Raltero.Slots.ReelActions;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GameStates.SerializableConfig.Multiples;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine;
using Zenject;

namespace JackpotBoogie
{
    /// <summary>
    /// The Index values follow the constructor's parameter order.
    /// </summary>
    [SPKTask("ShowAnticipationWithFastStop")]
    [SPKParameter("Show animation on start", typeof(bool), Index = 0)]
    [SPKParameter("TriggerReel", typeof(int), Index = 1)]
    [SPKParameter("TriggerMode", typeof(ReelEvent), Index = 2)]
    [SPKParameter("AnticipationReel", typeof(int), Index = 3)]
    [SPKParameter("AnticipationMode", typeof(ReelEvent), Index = 4)]
    public class ShowAnticipationWithFastStopTask : AbstractTask
    {
        private readonly bool _isShowAnimationOnStart;
        private readonly int _triggerReel;
        private readonly ReelEvent _triggerMode;
        private readonly int _anticipationReel;
        private readonly ReelEvent _anticipationMode;

        /// <summary>
        /// Non-null only while the effect is on screen; it also marks that the trigger has already
        /// fired.
        /// </summary>
        private AnticipationOnReelView _anticipationOnReelView;
        private bool _isNeedShowAnticipation = true;
        private IInstantiator _instantiator;
        private ISpinScheduler _spinScheduler;
        private ITilesGridInfoModel _tilesGridInfoModel;
        private IReelsGridStateModel _reelsGridStateModel;
        private AnticipationConfigVO _anticiaptionConfigVo;
        private IAudioSource _audioSource;
        private IAudioClipModel _audioClipModel;

        public ShowAnticipationWithFastStopTask(bool isShowAnimationOnStart,
            int triggerReel, ReelEvent triggerMode, int anticipationReel, ReelEvent anticipationMode)
        {
            _isShowAnimationOnStart = isShowAnimationOnStart;
            _triggerReel = triggerReel;
            _triggerMode = triggerMode;
            _anticipationReel = anticipationReel;
            _anticipationMode = anticipationMode;
        }

        [Inject]
        public void Init(IInstantiator instantiator, ISpinScheduler spinScheduler,
            ITilesGridInfoModel tilesGridInfoModel, IReelsGridStateModel reelsGridStateModel,
            AnticipationConfigVO anticipationConfigVo, IAudioSources audioSources,
            IAudioClipModel audioClipModel)
        {
            _instantiator = instantiator;
            _spinScheduler = spinScheduler;
            _tilesGridInfoModel = tilesGridInfoModel;
            _reelsGridStateModel = reelsGridStateModel;
            _anticiaptionConfigVo = anticipationConfigVo;
            _audioClipModel = audioClipModel;

            // The task plays through its own audio source, which is handed to the view when it
            // starts.
            _audioSource = audioSources.GetIndependentAudioSource(null);
        }

        public override void Execute()
        {
            // A quick stop requested before the task starts skips the effect entirely.
            if (_spinScheduler.IsQuickStopRequested())
            {
                CleanUpAndComplete();
                return;
            }

            if (!_isShowAnimationOnStart)
            {
                AddReelCallBackEvent(_triggerReel, _triggerMode, TriggerReelEventComplete);
            }
            else
            {
                // Shows the effect immediately; the handler does not use its reel argument.
                TriggerReelEventComplete(_anticipationReel);
            }

            // Subscribed in both branches, so the anticipation reel's event ends the task either
            // way.
            AddReelCallBackEvent(_anticipationReel, _anticipationMode, AnticipationReelEventComplete);
        }

        private void TriggerReelEventComplete(int reel)
        {
            // A second trigger, or a quick stop requested in the meantime, ends the task instead
            // of creating another view.
            if (_anticipationOnReelView == null && !_spinScheduler.IsQuickStopRequested())
            {
                // Unsubscribed first so the trigger event cannot start a second view.
                RemoveReelCallBackEvent(_triggerReel, _triggerMode, TriggerReelEventComplete);
                _anticipationOnReelView
                    = _instantiator.InstantiatePrefab(_anticiaptionConfigVo.anticipationPrefab)
                        .GetComponent<AnticipationOnReelView>();

                var animator = _anticipationOnReelView.Animator;
                // The reel index is only set on animators that declare an AnticipationReel
                // parameter, so prefabs without it are left alone.
                if (animator != null &&
                    AnimationUtils.AnimatorHasParameter(animator, "AnticipationReel"))
                {
                    animator.SetInteger("AnticipationReel", _anticipationReel);
                }

                _anticipationOnReelView.RequestStart(
                    _tilesGridInfoModel.GetReelCenterPointWorldPosition((uint) _anticipationReel), _audioSource);
            }
            else
            {
                CleanUpAndComplete();
            }
        }

        private void AnticipationReelEventComplete(int reel)
        {
            // The handler removes itself before deciding how to finish, so it runs only once.
            RemoveReelCallBackEvent(_anticipationReel, _anticipationMode, AnticipationReelEventComplete);
            if (_anticipationOnReelView != null)
            {
                // On quick stop the view is skipped at the reel's centre and completes through the
                // callback; otherwise the task completes at once.
                if (_spinScheduler.IsQuickStopRequested())
                {
                    _anticipationOnReelView.Skip(
                        _tilesGridInfoModel.GetReelCenterPointWorldPosition((uint) _anticipationReel),
                        CleanUpAndComplete);
                }
                else
                {
                    CleanUpAndComplete();
                }
            }
            else
            {
                // If the anticipation reel reacts before the trigger fired, there is nothing to
                // show and the task simply completes.
                CleanUpAndComplete();
            }
        }

        /// <summary>
        /// Shared exit for every path: destroys the view, then removes both handlers so neither can
        /// fire after Complete.
        /// </summary>
        private void CleanUpAndComplete()
        {
            if (_anticipationOnReelView != null)
            {
                UnityEngine.Object.Destroy(_anticipationOnReelView.gameObject);
                _anticipationOnReelView = null;
            }

            RemoveReelCallBackEvent(_triggerReel, _triggerMode, TriggerReelEventComplete);
            RemoveReelCallBackEvent(_anticipationReel, _anticipationMode, AnticipationReelEventComplete);
            Complete();
        }

        private void AddReelCallBackEvent(int reel, ReelEvent mode, Action<int> action)
        {
            // Maps the configured ReelEvent to the matching per-reel dispatcher event.
            var eventDispatcher = _reelsGridStateModel.GetReelSpinEvents(reel);

            switch (mode)
            {
                case ReelEvent.SLOW_DOWN:
                    eventDispatcher.SlowDownStarted += action;
                    break;

                case ReelEvent.BOUNCE_BACK:
                    eventDispatcher.BounceBackStarted += action;
                    break;

                case ReelEvent.STOP:
                    eventDispatcher.SpinCompleted += action;
                    break;

                // Only SLOW_DOWN, BOUNCE_BACK and STOP are handled; any other mode throws when the
                // task subscribes.
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }

        /// <summary>
        /// Mirrors AddReelCallBackEvent, so the same reel, mode and delegate must be passed to undo
        /// a subscription.
        /// </summary>
        private void RemoveReelCallBackEvent(int reel, ReelEvent mode, Action<int> action)
        {
            var eventDispatcher = _reelsGridStateModel.GetReelSpinEvents(reel);

            switch (mode)
            {
                case ReelEvent.SLOW_DOWN:
                    eventDispatcher.SlowDownStarted -= action;
                    break;

                case ReelEvent.BOUNCE_BACK:
                    eventDispatcher.BounceBackStarted -= action;
                    break;

                case ReelEvent.STOP:
                    eventDispatcher.SpinCompleted -= action;
                    break;

                // Any other mode throws here too, including during CleanUpAndComplete.
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }
    }
}
