/*
 * One clickable envelope in the multi-pointer picker, driven through Animator triggers and a bool.
 * MultiPointerView sets its count and clickability; a click reveals it, marks it selected and
 * raises RevealRequested, and the view then reveals the rest. Reset returns it to an unclickable,
 * unselected state for the next round.
 */
using System;
using Raltero.Slots.Utils;
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Features.MultiPointer
{
    public class MultiPointerEnvelopeView : MonoBehaviour
    {
        private const string TRIGGER_REVEAL = "TriggerReveal";
        private const string TRIGGER_RESET = "TriggerReset";
        private const string TRIGGER_FADE = "TriggerFade";
        private const string TRIGGER_HIDE = "TriggerHide";
        private const string BOOL_RED = "BoolRed";
        private Animator _animator;
        private bool _canClick;

        [SerializeField] private TextFieldWrapper countText;

        /// <summary>
        /// Both events start with an empty handler, so raising them with no subscriber does not
        /// throw.
        /// </summary>
        public event Action RevealRequested = () => { };
        public event Action FadeFinished = () => { };

        public bool IsSelected { get; set; }

        private void Start()
        {
            // The animator is fetched here, so methods that touch it need Start to have run.
            _animator = GetComponent<Animator>();
        }

        private void OnMouseDown()
        {
            if (!_canClick)
            {
                return;
            }

            Reveal();
            // Set before RevealRequested fires because MultiPointerView's handler uses IsSelected
            // to tell the clicked envelope from the others.
            IsSelected = true;
            RevealRequested();
        }

        public void SetCount(int count)
        {
            countText.text = count.ToString();
        }

        public void SetCanClick(bool canClick)
        {
            _canClick = canClick;
        }

        public void Reveal()
        {
            _animator.SetTrigger(TRIGGER_REVEAL);
        }

        public void FadeIfNotSelected()
        {
            if (!IsSelected)
            {
                _animator.SetTrigger(TRIGGER_FADE);
            }
        }

        public void SetRed()
        {
            _animator.SetBool(BOOL_RED, true);
        }

        public void Reset()
        {
            _animator.SetTrigger(TRIGGER_RESET);
            _animator.SetBool(BOOL_RED, false);
            _canClick = false;
            IsSelected = false;
        }

        public void NotifyFadeFinished()
        {
            FadeFinished();
        }
    }
}
