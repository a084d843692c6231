/*
 * Coordinates the envelope bonus screen from presenter events. OnInitialize shows the bet and
 * enables clicks. OnCombinationFound disables clicks, hides envelopes outside the winning triple
 * and tweens the winners to TweenTarget while fading them. When three tweens finish, every
 * envelope is reset and the presenter is told, which completes the starting task.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Utils;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace Games.ScriptsOnly.Scripts.Features.PrizeEnvelopes
{
    public class PrizeEnvelopesContainerView : MonoBehaviour
    {
        public List<PrizeEnvelopeView> envelopes;
        public float TweenDuration = 1f;

        private IPriceEnvelopesPresenter _presenter;
        public Transform TweenTarget;

        public TextFieldWrapper CurrentBetText;

        /// <summary>
        /// Counts finished winner tweens; set back to zero once the third arrives.
        /// </summary>
        private int completedTweens = 0;

        [Inject]
        private void Init(IPriceEnvelopesPresenter presenter)
        {
            _presenter = presenter;
            _presenter.CombinationFound += OnCombinationFound;
            _presenter.OnInitialize += OnInitialize;
        }

        public void ResetEnvelopes()
        {
            foreach (var prizeEnvelopeView in envelopes)
            {
                prizeEnvelopeView.Reset();
            }
        }

        private void OnInitialize(int currentTotalBet)
        {
            CurrentBetText.text = FormattingTools.FormatMKC(currentTotalBet);

            foreach (var prizeEnvelopeView in envelopes)
            {
                prizeEnvelopeView.EnableClick();
            }
        }

        private void OnCombinationFound()
        {
            foreach (var prizeEnvelopeView in envelopes)
            {
                prizeEnvelopeView.DisableClick();

                // Unrevealed envelopes have no entry and are hidden like losing ones.
                if (prizeEnvelopeView.EnvelopePrizeEntry == null ||
                    !prizeEnvelopeView.EnvelopePrizeEntry.IsPartOfFinalCombination)
                {
                    prizeEnvelopeView.Hide();
                    continue;
                }

                // The handler is removed before it is added, so each envelope holds it at most once
                // across rounds.
                prizeEnvelopeView.OnTweenCompleted -= OnEnvelopeTweenCompleted;
                prizeEnvelopeView.OnTweenCompleted += OnEnvelopeTweenCompleted;
                prizeEnvelopeView.StartTween(TweenTarget.position, TweenDuration);
                prizeEnvelopeView.Fade();
            }
        }

        private void OnEnvelopeTweenCompleted()
        {
            completedTweens++;
            // Three matches the winning group size that StartPrizeEnvelopesTask requires, and all
            // three winners are revealed before CombinationFound fires.
            if (completedTweens == 3)
            {
                OnTweensComplete();
            }
        }

        private void OnTweensComplete()
        {
            // Cleared before the resets and the notification, since the notification can end the
            // task and lead into a new round.
            completedTweens = 0;
            foreach (var prizeEnvelopeView in envelopes)
            {
                prizeEnvelopeView.Reset();
            }

            // Runs the completion callback the presenter stored in Initialize.
            _presenter.NotifyTwinsCompleted();
        }
    }
}
