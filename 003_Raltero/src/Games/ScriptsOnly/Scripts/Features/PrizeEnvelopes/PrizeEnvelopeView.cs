/*
 * One prize envelope in the envelope bonus. A click, when enabled and not yet revealed, takes the
 * next prize from the presenter's queue, so prizes follow click order rather than envelope
 * position. Revealing the last symbol of the winning triple tells the presenter the combination is
 * found. The container then tweens winners toward a target in Update, and after the tween Reset
 * restores position and flags.
 */
using System;
using Raltero.Slots.Utils;
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Features.PrizeEnvelopes
{
    public class PrizeEnvelopeView : MonoBehaviour
    {
        public TextFieldWrapper prizeText;
        public EnvelopePrizeEntry EnvelopePrizeEntry;

        private const string TRIGGER_REVEAL = "TriggerReveal";
        private const string TRIGGER_RESET = "TriggerReset";
        private const string TRIGGER_FADE = "TriggerFade";
        private const string TRIGGER_HIDE = "TriggerHide";
        private const string PRIZE = "Prize";
        private const string PRIZE_TIER = "PrizeTier";

        /// <summary>
        /// Blocks a second reveal of this envelope until Reset.
        /// </summary>
        bool IsRevealed = false;
        private IPriceEnvelopesPresenter _prizeEnvelopesPresenter;
        private Vector3 _originalPosition;
        private bool _isTweening;
        private Vector3 _tweenTargetPosition;
        private float _tweenRatio;
        public event Action OnTweenCompleted = () => { };
        private float _tweenMultiplier;

        /// <summary>
        /// Starts true, so envelopes ignore clicks until the container calls EnableClick on
        /// initialize.
        /// </summary>
        bool IsClickDisabled = true;


        [Inject]
        public void Init(IPriceEnvelopesPresenter priceEnvelopesPresenter)
        {
            _prizeEnvelopesPresenter = priceEnvelopesPresenter;
            // The tween always starts from this injection-time position, not the current one, and
            // ResetPosition returns here.
            _originalPosition = gameObject.transform.position;
        }

        public void StartTween(Vector3 target, float duration)
        {
            // Turns the duration into a per-second rate: 0.5 seconds gives 2, so the ratio reaches
            // 1 after about half a second of frames.
            _tweenMultiplier = 1 / duration;
            _tweenTargetPosition = target;
            _isTweening = true;
        }

        private void OnMouseDown()
        {
            if (IsRevealed || IsClickDisabled)
            {
                return;
            }

            IsRevealed = true;
            EnvelopePrizeEntry = _prizeEnvelopesPresenter.GetNextPrize();
            var animator = GetComponent<Animator>();
            animator.SetFloat(PRIZE_TIER, EnvelopePrizeEntry.PrizeTierIndex);
            animator.SetFloat(PRIZE, EnvelopePrizeEntry.PrizeImageIndex);
            animator.SetTrigger(TRIGGER_REVEAL);
            prizeText.text = FormattingTools.FormatCoins(EnvelopePrizeEntry.PriceValue);

            if (EnvelopePrizeEntry.IsTheLastSymbolOfCombination)
            {
                _prizeEnvelopesPresenter.NotifyCombinationFound();
            }
        }

        void Update()
        {
            if (!_isTweening)
            {
                return;
            }

            _tweenRatio += Time.deltaTime * _tweenMultiplier;
            // Vector3.Lerp clamps the ratio at 1, so the position lands on the target and the
            // equality check below succeeds.
            transform.position = Vector3.Lerp(_originalPosition, _tweenTargetPosition, _tweenRatio);
            if (transform.position == _tweenTargetPosition)
            {
                // Tween fields are cleared before the event, so the next StartTween begins from a
                // ratio of zero.
                _isTweening = false;
                _tweenRatio = 0;
                _tweenMultiplier = 0;
                OnTweenCompleted();
            }
        }

        public void Hide()
        {
            var animator = GetComponent<Animator>();
            animator.SetTrigger(TRIGGER_HIDE);
        }

        public void DisableClick()
        {
            IsClickDisabled = true;
        }

        public void Reset()
        {
            ResetPosition();
            EnvelopePrizeEntry = null;
            IsRevealed = false;
            IsClickDisabled = true;
            var animator = GetComponent<Animator>();
            animator.SetTrigger(TRIGGER_RESET);
        }

        private void ResetPosition()
        {
            gameObject.transform.position = _originalPosition;
        }

        public void Fade()
        {
            var animator = GetComponent<Animator>();
            animator.SetTrigger(TRIGGER_FADE);
        }

        public void EnableClick()
        {
            IsClickDisabled = false;
        }
    }
}
