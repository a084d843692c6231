/*
 * Plays a win-tier celebration. ShowWin copies the tier's flow steps, plays the first step's
 * animation, and starts a LongTween that counts the displayed amount from the start to the total
 * over the tier's duration on each ticker tick. When OnAnimationIdle is called, idle time is
 * counted on the ticker up to the step's duration; the step is then dropped and the next one
 * played. Once no steps remain, the total is shown and the outro fires after the outro delay.
 * OnAnimationEnded runs the completion callback and unsubscribes everything, while Skip jumps
 * straight to the total with a fast outro. Init(WinTiersView) must run before ShowWin.
 */
using System;
using System.Collections.Generic;
using Raltero.Modules.Games;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.Bets;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Utils.BetweenExtensions;
using Raltero.Slots.WinPresentation.Features;
using Raltero.Slots.WinPresentation.Features.WinCountUp;
using Raltero.Slots.WinPresentation.Features.WinTiersFlow;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using ModestTree;
using Zenject;
using System.Linq;
using UnityEngine;

namespace Raltero.Slots.WinTiersSystem
{
    public class WinTiersPresentation : IWinTiersPresentation, IDisposable
    {

        /// <summary>
        /// Cleared by Dispose, which also runs at the end of every OnAnimationEnded, so listeners
        /// must subscribe again for each win.
        /// </summary>
        public event Action<long> OnWinAmountUpdate;

        /// <summary>
        /// Maps each tier to its animator trigger index. A step tier missing here, such as NoWin,
        /// makes the indexer throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<WinTiers, int> WinTiersToAnimationTriggerIndex = new Dictionary<WinTiers, int>
        {
            { WinTiers.SmallWin1, 1 },
            { WinTiers.SmallWin2, 2 },
            { WinTiers.MediumWin1, 3 },
            { WinTiers.MediumWin2, 4 },
            { WinTiers.BigWin, 5 },
            { WinTiers.HugeWin, 6 },
            { WinTiers.MegaWin, 7 },
            { WinTiers.UltimateWin, 8 },
        };


        private WinTiersView _winTiersView = null;
        private WinTiersModel _winTiersModel = null;

        /// <summary>
        /// Ticker time spent idling in the current step; it is compared against that step's
        /// duration.
        /// </summary>
        private float _elapsedTimeInIdle = 0f;
        /// <summary>
        /// Ticker time since the last step finished; the outro fires once it exceeds
        /// _outroTimeDelay.
        /// </summary>
        private float _elapsedTimeAfterCountUp = 0f;
        private LongTween _countUpTween = null;


        private ISpinDataProvider _spinDataProvider;
        private IAudioClipModel _audioClipModel;
        private List<WinTiersFlowStep> _currentFlowSteps;
        private WinTiersFlowStep _currentFlowStep;
        private WinTiers _shownTier;
        private Action _onCompleteCallback;
        private long _totalWinAmount;
        private IWinSequenceModel _winSequenceModel;
        private ITicker _ticker;
        private WinComponentsConfigVO _winComponentsConfigVO;
        private readonly IBetModel _betModel;
        private readonly PublishBigWinSkippedEvent _bigWinSkippedEvent;
        private readonly PublishBigWinAwardedEvent _bigWinStartedAnalyticsDelegate;
        private float _outroTimeDelay = 0f;
        /// <summary>
        /// Tracks only the count-up handler, so that handler is added or removed at most once.
        /// </summary>
        private bool _subscribedToTicker = false;
        /// <summary>
        /// Set true when a count-up clip starts and false once the abort sound plays, so stopping
        /// the tween plays the abort sound at most once per clip.
        /// </summary>
        private bool stopCountUpSfx = true;
        private bool _isShowingWin;

        public bool IsShowingWin => _isShowingWin;

        /// <summary>
        /// Real time at which the current step's animation was triggered; hard sync uses it to make
        /// up for animation lag.
        /// </summary>
        private float _whenTransitionToNextStepStarted = 0f;

        public WinTiersPresentation(
            WinTiersModel winTiersModel, 
            IWinSequenceModel winSequenceModel, 
            ITicker ticker, 
            PublishBigWinAwardedEvent bigWinStartedAnalyticsDelegate, 
            PublishBigWinSkippedEvent bigWinSkippedEvent,
            IBetModel betModel,
            ISpinDataProvider spinDataProvider,
            IAudioClipModel audioClipModel
            )
        {
            _betModel = betModel;
            _bigWinSkippedEvent = bigWinSkippedEvent;
            _bigWinStartedAnalyticsDelegate = bigWinStartedAnalyticsDelegate;
            _winTiersModel = winTiersModel;
            _winSequenceModel = winSequenceModel;
            _ticker = ticker;
            _spinDataProvider = spinDataProvider;
            _audioClipModel = audioClipModel;
        }

        /// <summary>
        /// Called by the container after construction. The view overload below carries no Inject
        /// attribute and has to be called directly.
        /// </summary>
        [Inject]
        public void Init(WinComponentsConfigVO winComponentsConfigVO)
        {
            _winComponentsConfigVO = winComponentsConfigVO;
        }

        public void Init(WinTiersView winTiersView)
        {
            _winTiersView = winTiersView;
        }

        /// <summary>
        /// Removing a handler that is not subscribed does nothing, so Dispose may run after any
        /// stage.
        /// </summary>
        public void Dispose()
        {
            OnWinAmountUpdate = null;
            _winSequenceModel.SkipEvent -= Skip;
            _ticker.SecondsTicked -= HandleAnimationIdleState;
            _ticker.SecondsTicked -= TriggerOutroAfterDelay;
            SubscribeCountUpTweenToTicker(false);
        }

        public void ShowWin(WinTiers tier, long startingWinAmount, long totalWinAmount, float outroTimeDelay, Action onCompleteCallback)
        {
            // Big-win analytics receive the bet and the amount counted in this presentation; for
            // example, a start of 200 and a total of 500 report 300.
            if (tier != WinTiers.NoWin && tier != WinTiers.SmallWin2 && tier != WinTiers.MediumWin1 && tier != WinTiers.MediumWin2)
            {
                _bigWinStartedAnalyticsDelegate(_betModel.CurrentTotalBet, totalWinAmount - startingWinAmount, tier.ToString());
            }

            // Removed again in Skip and in OnAnimationEnded, so each ShowWin reacts to at most one
            // skip.
            _winSequenceModel.SkipEvent += Skip;
            _onCompleteCallback = onCompleteCallback;
            _outroTimeDelay = outroTimeDelay;
            _totalWinAmount = totalWinAmount;
            // Copied because steps are removed as they finish, which leaves the model's list
            // untouched.
            _currentFlowSteps = new List<WinTiersFlowStep>(_winTiersModel.GetFlowStepsForTier(tier));
            _currentFlowStep = null;
            _shownTier = tier;

            float totalDuration = _winTiersModel.GetTotalDurationForTier(tier);

            // If the tier has no steps, this goes straight to the final stage and schedules the
            // outro.
            TransitionToNextStep();

            _winTiersView.ShowWinAmount(startingWinAmount);
            // With a zero duration there is no tween and no count-up sound, and _isShowingWin
            // stays false.
            if (totalDuration == 0.0f)
            {
                _winTiersView.ShowWinAmount(_totalWinAmount);
            }
            else
            {
                _countUpTween = new LongTween(
                    startingWinAmount,
                    _totalWinAmount,
                    totalDuration,
                    null
                    );
                _countUpTween.Start();
                _isShowingWin = true;

                SubscribeCountUpTweenToTicker(true);
                PlayCountUpSound();
            }
        }

        private void SubscribeCountUpTweenToTicker(bool subscribe)
        {
            if (subscribe == _subscribedToTicker)
            {
                return;
            }

            if (subscribe)
            {
                _ticker.SecondsTicked += CountUpTweenAndUpdateWinAmount;
            }
            else
            {
                _ticker.SecondsTicked -= CountUpTweenAndUpdateWinAmount;
            }

            _subscribedToTicker = subscribe;
        }

        /// <summary>
        /// Advances the tween by the tick's delta and pushes the interpolated value to both the
        /// view and the listeners.
        /// </summary>
        private void CountUpTweenAndUpdateWinAmount(float timeDeltaInSeconds)
        {
            _countUpTween.Update(timeDeltaInSeconds);

            _winTiersView.ShowWinAmount(_countUpTween.Value);

            OnWinAmountUpdate?.Invoke(_countUpTween.Value);
        }

        /// <summary>
        /// For example, with a 2.0 s step and 0.5 s ticks, the fourth tick reaches 2.0, and the
        /// step is removed before the next one starts.
        /// </summary>
        private void HandleAnimationIdleState(float timeDeltaInSeconds)
        {
            this._elapsedTimeInIdle += timeDeltaInSeconds;
            
            if (this._elapsedTimeInIdle >= _currentFlowSteps.First().Duration)
            {
                _currentFlowSteps.RemoveAt(0);
                
                TransitionToNextStep();
            }
        }

        /// <summary>
        /// Idle counting is reset first, so the next step's time starts from zero only once
        /// OnAnimationIdle is called again.
        /// </summary>
        private void TransitionToNextStep()
        {
            ResetIdleStateValues();

            if (_currentFlowSteps.IsEmpty())
            {
                // With hard sync the tween is not stopped here and stays subscribed to the ticker.
                if (!_winTiersModel.IsHardSyncWithWinRollup)
                {
                    StopCountUpTween();
                }

                // Making sure the win amount is displaying 100%
                if (_countUpTween != null)
                {
                    OnWinAmountUpdate?.Invoke(_totalWinAmount);
                }

                _winTiersView.ShowWinAmount(_totalWinAmount);
                // Strict greater-than means that even a zero delay fires only on the first tick
                // with a positive delta.
                _ticker.SecondsTicked += TriggerOutroAfterDelay;
            }
            else
            {
                // The step stays at the head of the list until its idle time runs out, so Skip and
                // OnAnimationIntroTouchAnywhereToSkip still see it.
                _currentFlowStep = _currentFlowSteps.First();

                int animationTriggerIndex = WinTiersToAnimationTriggerIndex[_currentFlowStep.StepTier];

                _whenTransitionToNextStepStarted = Time.realtimeSinceStartup;
                _winTiersView.PlayAnimation(animationTriggerIndex, _winTiersModel.GetTierSFX(_currentFlowStep.StepTier));
            }
        }

        private void TriggerOutroAfterDelay(float timeDeltaInSeconds)
        {
            this._elapsedTimeAfterCountUp += timeDeltaInSeconds;

            if (this._elapsedTimeAfterCountUp > _outroTimeDelay)
            {
                // Uses the tier of the last step that was started, since _currentFlowStep is not
                // cleared when the list empties, or the shown tier when no step was started.
                _winTiersView.TriggerOutro(_winTiersModel.GetTierSFXTerminator(_currentFlowStep != null ? _currentFlowStep.StepTier : _shownTier));

                _elapsedTimeAfterCountUp = 0;
                _ticker.SecondsTicked -= TriggerOutroAfterDelay;
            }
        }

        private void StopCountUpTween()
        {
            if (_countUpTween != null)
            {
                if(stopCountUpSfx) PlayAbortSound();
                _countUpTween.Stop();
                SubscribeCountUpTweenToTicker(false);
            }
            _isShowingWin = false;
        }

        /// <summary>
        /// Only steps flagged Skippable turn on touch-anywhere skipping.
        /// </summary>
        private void EnableSkipModeIfStepIsSkippable(WinTiersFlowStep currentFlowStep)
        {
            if (!currentFlowStep.Skippable)
            {
                return;
            }

            _winTiersView.ListenToAnyScreenTouchToSkip();
        }

        private void ResetIdleStateValues()
        {
            this._elapsedTimeInIdle = 0;
            _ticker.SecondsTicked -= HandleAnimationIdleState;
        }

        /// <summary>
        /// Starts idle counting for the current step. With hard sync, the time since the step was
        /// triggered is added up front, so a 0.3 s lag on a 2.0 s step leaves 1.7 s of ticker time.
        /// </summary>
        public void OnAnimationIdle()
        {
            if (_currentFlowSteps.Count > 0)
            {
                _ticker.SecondsTicked += HandleAnimationIdleState;

                if (_winTiersModel.IsHardSyncWithWinRollup)
                {
                    // The following is done to adjust the delay for the transition from last stage to this one
                    // This is necessary because of transitions lagging behind
                    float timeSinceLastStepStarted = Time.realtimeSinceStartup - _whenTransitionToNextStepStarted;
                    _elapsedTimeInIdle += timeSinceLastStepStarted;

                    UnityEngine.Debug.Log(string.Format("Time adjustment is {0}", timeSinceLastStepStarted));
                }
            }
        }

        /// <summary>
        /// The callback is nulled after it runs, so an earlier instant skip prevents it from
        /// running a second time.
        /// </summary>
        public void OnAnimationEnded()
        {
            if (_onCompleteCallback != null)
            {
                _onCompleteCallback();
                _onCompleteCallback = null;
            }

            _winSequenceModel.SkipEvent -= Skip;

            _winTiersView.StopListeningToScreenTouchesForSkipping();
            Dispose();
        }

        /// <summary>
        /// An empty step list means the final stage was already reached or a skip already ran, so
        /// only the unsubscribe happens.
        /// </summary>
        public void Skip(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            _winSequenceModel.SkipEvent -= Skip;

            if (_currentFlowSteps.IsEmpty())
            {
                return;
            }

            StopCountUpTween();

            _winTiersView.ShowWinAmount(_totalWinAmount);
            OnWinAmountUpdate?.Invoke(_totalWinAmount);

            // The fast outro jumps to the animation of the last remaining step. The list is
            // non-empty here, so TransitionToNextStep has already set _currentFlowStep.
            WinTiers finalTier = _currentFlowSteps.Last().StepTier;
            _winTiersView.TriggerFastOutro(WinTiersToAnimationTriggerIndex[finalTier], 
                _winTiersModel.GetTierSFXTerminator(_currentFlowStep.StepTier));
            _elapsedTimeAfterCountUp = 0;
            // Clearing the steps stops HandleAnimationIdleState from advancing and makes later
            // skips return early.
            _currentFlowSteps.Clear();

            if (finalTier != WinTiers.NoWin && finalTier != WinTiers.SmallWin2 && finalTier != WinTiers.MediumWin1 && finalTier != WinTiers.MediumWin2)
            {
                _bigWinSkippedEvent();
            }

            ResetIdleStateValues();

            // An instant skip completes at once; other behaviours leave completion to
            // OnAnimationEnded.
            if (skipWinSequenceBehaviour == SkipWinSequenceBehaviour.InstantSkip)
            {
                if (_onCompleteCallback != null)
                {
                    _onCompleteCallback();
                    _onCompleteCallback = null;
                }
            }
        }

        public void OnAnimationIntroTouchAnywhereToSkip()
        {
            if (_currentFlowSteps.Count > 0)
            {
                EnableSkipModeIfStepIsSkippable(_currentFlowSteps.First());
            }
        }

        /// <summary>
        /// Goes through the win sequence model rather than calling Skip directly, and requests the
        /// skip that waits for the animation.
        /// </summary>
        public void OnTouchedScreenToSkip()
        {
            _winSequenceModel.RequestSkipWinSequence(SkipWinSequenceBehaviour.WaitForAnimation);
            _winTiersView.StopListeningToScreenTouchesForSkipping();
        }

        /// <summary>
        /// Keeps the last range whose WinRangeStart is not above the total, so the ranges must be
        /// in ascending order. For example, starts of 0, 1000 and 5000 with a total of 3000 pick
        /// the 1000 entry, and a total below the first start plays nothing.
        /// </summary>
        public void PlayCountUpSound()
        {
            AudioClip playClip = null;
            bool isLoop = false;
            WinCountUpRangeSoundVO[] winCountUpRangeSoundVO;
            if (_spinDataProvider.GameState == GameStates.GameModeEnum.FREESPINS.ToString())
            {
                winCountUpRangeSoundVO = _winComponentsConfigVO.freeSpinsWinCountUpRangeSounds;
            }
            else
            {
                winCountUpRangeSoundVO = _winComponentsConfigVO.winCountUpRangeSounds;
            }
            for (int i = 0; i < winCountUpRangeSoundVO.Length; i++)
            {
                if (winCountUpRangeSoundVO[i].WinRangeStart > _totalWinAmount)
                {
                    break;
                }

                playClip = winCountUpRangeSoundVO[i].AudioClip;
                isLoop = winCountUpRangeSoundVO[i].IsLoop;

            }

            if (playClip != null)
            {
                _winTiersView.PlayCountUpSFX(playClip, isLoop);
                stopCountUpSfx = true;
            }
        }

        /// <summary>
        /// Stops the count-up sound using the abort clip and clears the flag so the abort is not
        /// played again.
        /// </summary>
        public void PlayAbortSound()
        {
            _winTiersView.StopCountUpSFX(_audioClipModel.GetAudioClip(WinCountUpAbortAudio.WinCountUpAbort));
            stopCountUpSfx = false;
        }
    }
}
