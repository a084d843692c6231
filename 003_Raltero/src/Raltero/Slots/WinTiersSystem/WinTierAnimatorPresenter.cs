/*
 * Drives the animator-based win-tier display. ShowWin stores the amount range, tier and completion
 * callback, then starts the tier in the view. Animator state behaviours call Enter and Exit, and
 * only calls for the stored tier react. A rollup coroutine hosted on the view lerps from start to
 * end, pushing each amount to the view and to OnWinAmountUpdate. Skipping, through the win
 * sequence's SkipEvent or a screen touch, stops the rollup and jumps to the end amount. View must
 * be set, by WinTierAnimatorView.Init, before any of this runs.
 */
using System;
using System.Collections;
using Raltero.Modules.Games;
using Raltero.Slots.Bets;
using Raltero.Slots.Keypad.BaseGame.SkipWinPresentation;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Utils;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using UnityEngine;

namespace Raltero.Slots.WinTiersSystem
{
    public class WinTierAnimatorPresenter : IWinTiersPresentation, IDisposable
    {
        /// <summary>
        /// Amount range of the current rollup. The lerp runs from _start (fraction 0) to _end
        /// (fraction 1).
        /// </summary>
        private long _end;
        private long _start;
        /// <summary>
        /// Tier of the current ShowWin. Enter and Exit ignore states for any other tier.
        /// </summary>
        private WinTiers _tier;
        private Action _onComplete;
        /// <summary>
        /// Running rollup coroutine, or null. StartRollup uses it to stop a previous run, and
        /// StopRollup uses it to tell whether the animator needs a Stop trigger.
        /// </summary>
        private IEnumerator _rollUp;
        private TKAnyTouchRecognizer _recognizer;
        private SkipWinPresentationButton _skipWinPresentationButton;
        
        private readonly IBetModel _betModel;
        private readonly IWinSequenceModel _winSequenceModel;
        private readonly PublishBigWinSkippedEvent _bigWinSkipped;
        private readonly PublishBigWinAwardedEvent _bigWinStarted;
        
        /// <summary>
        /// The empty delegate means the event can be invoked with no subscribers and no null check.
        /// </summary>
        public event Action<long> OnWinAmountUpdate = delegate { };
        
        public WinTierAnimatorPresenter(IBetModel betModel, IWinSequenceModel winSequenceModel, PublishBigWinSkippedEvent bigWinSkipped, PublishBigWinAwardedEvent bigWinStarted)
        {
            _betModel = betModel;
            _bigWinSkipped = bigWinSkipped;
            _bigWinStarted = bigWinStarted;
            _winSequenceModel = winSequenceModel;
            // Looked up once at construction and may be null if the scene has none. The Unity
            // object checks in EnableSkipButton and DisableSkipButton cover that case.
            _skipWinPresentationButton = GameObject.FindObjectOfType<SkipWinPresentationButton>();
        }

        public WinTierAnimatorView View { private get; set; }
        public bool IsShowingWin { get; private set; }

        /// <summary>
        /// The float argument is ignored. onComplete is not called here; it is held until
        /// ExitWinTierAnimatorState runs for this same tier.
        /// </summary>
        public void ShowWin(WinTiers tier, long start, long end, float unused, Action onComplete)
        {
            _end = end;
            _tier = tier;
            _start = start;
            _onComplete = onComplete;
            View.StartTier(tier);
            
            // The award event fires only for tiers declared after HugeWin1 in the enum. It reports
            // the rolled amount, end minus start.
            if (_tier > WinTiers.HugeWin1)
            {
                _bigWinStarted.Invoke(_betModel.CurrentTotalBet, end - start, tier.ToString());
            }
        }

        public void Skip(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            // The behaviour argument is not read. Stopping the rollup also shows the end amount.
            StopRollup();
            
            if (_tier > WinTiers.HugeWin1)
            {
                _bigWinSkipped.Invoke();
            }
        }

        /// <summary>
        /// Each call restarts the rollup from the start amount.
        /// </summary>
        public void StartRollup(float duration)
        {
            if (_rollUp != null)
            {
                View.StopCoroutine(_rollUp);
            }
            View.StartCoroutine(_rollUp = DoRollup(duration));
        }

        public void StopRollup()
        {
            if (_rollUp != null)
            {
                View.StopCoroutine(_rollUp);
                _rollUp = null;
                View.StopRollup();
            }
            // This runs even when no rollup is active, so calling StopRollup again just shows the
            // end amount again.
            RollWinAmount(1);
        }

        /// <summary>
        /// The start amount is shown on the first frame, then one lerped amount per frame. For
        /// example, with a duration of 2 seconds, half a second in shows start plus 25% of the
        /// range. A duration of 0 or less exits the loop at once. Finishing calls StopRollup, which
        /// clears _rollUp and sets the animator's Stop trigger.
        /// </summary>
        private IEnumerator DoRollup(float duration)
        {
            float time = 0;
            RollWinAmount(time);
            yield return null;
            while ((time += Time.deltaTime) < duration)
            {
                RollWinAmount(time / duration);
                yield return null;
            }
            StopRollup();
        }

        private void RollWinAmount(float percentage)
        {
            // Mathf.Lerp clamps the fraction to 0..1 and works in float. Amounts beyond float's
            // 24-bit precision are rounded before the cast back to long.
            long winAmount = (long) Mathf.Lerp(_start, _end, percentage);
            View.ShowWinAmount(winAmount);
            OnWinAmountUpdate(winAmount);
        }

        /// <summary>
        /// Subscribes Skip to the win sequence's SkipEvent for the duration of the state.
        /// ExitWinTierAnimatorState removes it.
        /// </summary>
        public void EnterWinTierAnimatorState(WinTiers tier)
        {
            if (tier != _tier)
            {
                return;
            }
            
            RollWinAmount(0);
            IsShowingWin = true;
            _winSequenceModel.SkipEvent += Skip;
        }

        public void ExitWinTierAnimatorState(WinTiers tier)
        {
            if (tier != _tier)
            {
                return;
            }
            
            // The end amount is shown and the view reset before the stored callback runs. The
            // callback must have been set by ShowWin beforehand.
            RollWinAmount(1);
            View.StopTier();
            IsShowingWin = false;
            _winSequenceModel.SkipEvent -= Skip;
            _onComplete();
        }

        public void EnableSkipButton()
        {
            if(_skipWinPresentationButton)
                _skipWinPresentationButton.Enable();
        }

        public void DisableSkipButton()
        {
            if (_skipWinPresentationButton)
                _skipWinPresentationButton.Disable();
        }

        /// <summary>
        /// The guard keeps a second recognizer from being registered. The touch area uses the
        /// screen size at the time of the call.
        /// </summary>
        public void AddTouchAnywhereToSkip()
        {
            if (_recognizer != null)
            {
                return;
            }
            _recognizer = new TKAnyTouchRecognizer(new TKRect(0, 0, Screen.width, Screen.height));
            TouchKit.addGestureRecognizer(_recognizer);
            _recognizer.onEnteredEvent += OnTouchScreen;
        }

        public void RemoveTouchAnywhereToSkip()
        {
            if (_recognizer == null)
            {
                return;
            }
            TouchKit.removeGestureRecognizer(_recognizer);
            _recognizer.onEnteredEvent -= OnTouchScreen;
            _recognizer = null;
        }

        private void OnTouchScreen(TKAnyTouchRecognizer obj)
        {
            Skip(SkipWinSequenceBehaviour.WaitForAnimation);
        }

        /// <summary>
        /// Undoes both subscriptions in case the presenter is disposed mid-presentation.
        /// </summary>
        public void Dispose()
        {
            RemoveTouchAnywhereToSkip();
            _winSequenceModel.SkipEvent -= Skip;
        }
    }
}
