/*
 * Turns background highlight requests from the presenter into Animator parameters on the main
 * stepper animator. For a show request it writes one float per reel, then fires either the blink
 * trigger or the steady on trigger. Two flags record which of the two is active, so that a stop
 * request fires only the matching off trigger. When the animator signals that the symbol highlight
 * state has been exited, the blink flag is cleared and the presenter raises Completed.
 */
using Raltero.Slots.MainAnimator.Stepper;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views
{
    public class BackgroundHighlightStepperView : MonoBehaviour
    {
        private IBackgroundHighlightStepperPresenter _highlightPresenter;
        private IMainStepperAnimatorPresenter _animatorPresenter;

        /// <summary>
        /// The two flags are independent; a stop request checks each one and resets it after firing
        /// its off trigger.
        /// </summary>
        private bool _highlightsOn;
        private bool _highlightsBlinking;

        [Inject]
        public void Init(IBackgroundHighlightStepperPresenter backgroundHighlightStepperPresenter,
            IMainStepperAnimatorPresenter mainStepperAnimatorPresenter)
        {
            _highlightPresenter = backgroundHighlightStepperPresenter;
            _animatorPresenter = mainStepperAnimatorPresenter;
            _highlightPresenter.ShowHighlightRequested += OnShowHighlightRequested;
            _highlightPresenter.StopHighlightRequested += OnStopHighlightRequested;

            // If the animator is not ready yet, the subscription waits for OnAnimatorInitialized,
            // and that handler removes itself after its first call.
            if (_animatorPresenter.IsReady)
            {
                SubscribeToEvents();
            }
            else
            {
                _animatorPresenter.OnAnimatorInitialized += SubscribeToEventsLater;
            }
        }

        private void OnStopHighlightRequested()
        {
            if (_highlightsOn)
            {
                _animatorPresenter.Animator.Component.SetTrigger("TriggerHighlights_Off");
                _highlightsOn = false;
            }

            if (_highlightsBlinking)
            {
                _animatorPresenter.Animator.Component.SetTrigger("TriggerHighlights_Blink_Off");
                _highlightsBlinking = false;
            }
        }

        private void OnShowHighlightRequested(BackgroundHighlightStepperVO config)
        {
            // Parameter names are 1-based. For example, ReelHighlights [1,0,2] sets
            // ReelHighlight1=1, ReelHighlight2=0 and ReelHighlight3=2. Reels with no entry in the
            // list keep their previous value.
            for (int i = 0; i < config.BinaryWinline.ReelHighlights.Count; i++)
            {
                _animatorPresenter.Animator.Component.SetFloat("ReelHighlight" + (i + 1),
                    config.BinaryWinline.ReelHighlights[i]);
            }

            if (config.ShouldBlink)
            {
                _highlightsBlinking = true;
                _animatorPresenter.Animator.Component.SetTrigger("TriggerHighlights_Blink");
            }
            else
            {
                _highlightsOn = true;
                _animatorPresenter.Animator.Component.SetTrigger("TriggerHighlights_On");
            }
        }

        /// <summary>
        /// Clearing the flag here means a later stop request will not fire the blink-off trigger
        /// for a blink that has already finished.
        /// </summary>
        private void OnBlinkCompleted()
        {
            _highlightsBlinking = false;
            _highlightPresenter.NotifyCompleted();
        }

        private void SubscribeToEvents()
        {
            _animatorPresenter.Animator.SymbolHighlightCompleteStateExit += OnBlinkCompleted;
        }

        private void SubscribeToEventsLater()
        {
            _animatorPresenter.OnAnimatorInitialized -= SubscribeToEventsLater;
            SubscribeToEvents();
        }

        /// <summary>
        /// Removes the animator subscription added in SubscribeToEvents.
        /// </summary>
        private void OnDestroy()
        {
            _animatorPresenter.Animator.SymbolHighlightCompleteStateExit -= OnBlinkCompleted;
        }
    }
}
