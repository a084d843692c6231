/*
 * Drives one gold bar: it shows a formatted multiplier label and plays the bar's Reveal and Select
 * animator transitions. Show and Select each store a completion callback and attach a handler to
 * every AnimationStateEvent behaviour carrying the matching payload. They throw if no such
 * behaviour exists, and otherwise fire the animator trigger. When the animator enters a matching
 * state, the handler detaches itself from those behaviours and passes this view to the stored
 * callback. Only one callback of each kind is held, so a newer call replaces the one waiting
 * before it.
 */
using System;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Dond.Controllers;
using TMPro;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Views
{
    /// <summary>
    /// GoldBar view controller.
    /// </summary>
    public class GoldBarView : MonoBehaviour
    {
        private const string REVEAL = "Reveal";
        private const string SELECT = "Select";

        /// <summary>
        /// Composite format for the multiplier label; with the default format, a multiplier of 5 is
        /// shown as "5x".
        /// </summary>
        [SerializeField] private string _format = "{0}x";

        [Tooltip("Requires a trigger parameter \"Reveal\" to transition to AnimationStateEvent animation state with a PayLoad of Reveal\n"
               + "Requires a trigger parameter \"Select\" to transition to AnimationStateEvent animation state with a PayLoad of Select")]
        [SerializeField] private Animator _animator;
        [SerializeField] private TMP_Text _text;

        /// <summary>
        /// Holds the callback from the latest Select call until SelectComplete runs.
        /// </summary>
        private Action<GoldBarView> _onSelectComplete;
        /// <summary>
        /// Holds the callback from the latest Show call until ShowComplete runs.
        /// </summary>
        private Action<GoldBarView> _onRotateComplete;

        private int _multiplier;

        private DondMiniGameController _dondMiniGameController;

        /// <summary>
        /// Gets the multiplier of the gold bar.
        /// </summary>
        public int Multiplier
        {
            get { return _multiplier; }
            // Stores the value and rewrites the label in the same statement, so the text always
            // matches the field after a set.
            private set { _text.text = string.Format(_format, _multiplier = value); }
        }

        /// <summary>
        /// Zenject injection entry point, separate from the public Init(int) overload that sets the
        /// multiplier.
        /// </summary>
        [Inject] private void Init(DondMiniGameController dondMiniGameController) {
            _dondMiniGameController = dondMiniGameController;
        }

        /// <summary>
        /// Init GoldBar.
        /// </summary>
        /// <param name="multiplier">Multiplier.</param>
        public void Init(int multiplier)
        {
            Multiplier = multiplier;
        }

        /// <summary>
        /// Shows reveal animation.
        /// </summary>
        /// <param name="onRotateComplete">On animation complete.</param>
        public void Show(Action<GoldBarView> onRotateComplete)
        {
            var hasPayload = false;
            _onRotateComplete = onRotateComplete;

            // Every behaviour with the Reveal payload gets ShowComplete attached, and the callback
            // fires when the animator enters any of those states.
            foreach (var state in _animator.GetBehaviours<AnimationStateEvent>())
            {
                if (state.PayLoad != REVEAL) continue;
                
                hasPayload = true;
                state.StateEnter += ShowComplete;
            }

            // Throws before the trigger is set, so a misconfigured animator fails right away
            // instead of leaving the caller waiting for a callback that cannot come.
            if (!hasPayload) throw new Exception(_animator.name + " animator is missing an AnimationStateEvent with a pay-load of Reveal");

            _animator.SetTrigger(REVEAL);
        }

        private void ShowComplete(AnimationStateEvent state)
        {
            foreach (var e in _animator.GetBehaviours<AnimationStateEvent>())
            {
                // Detaches from every behaviour that shares the fired payload, so a later entry
                // into a Reveal state does not invoke the callback again.
                if (e.PayLoad == state.PayLoad) e.StateEnter -= ShowComplete;
            }

            // A null callback is allowed; the handlers are still detached.
            if (_onRotateComplete != null) _onRotateComplete(this);
        }

        /// <summary>
        /// Shows the select animation.
        /// </summary>
        /// <param name="onSelectComplete">On select animation complete.</param>
        public void Select(Action<GoldBarView> onSelectComplete)
        {
            var hasPayload = false;
            _onSelectComplete = onSelectComplete;

            // Mirrors Show, but uses the Select payload and trigger and the separate
            // _onSelectComplete slot, so a reveal and a select can be pending at the same time.
            foreach (var state in _animator.GetBehaviours<AnimationStateEvent>())
            {
                if (state.PayLoad != SELECT) continue;
                
                hasPayload = true;
                state.StateEnter += SelectComplete;
            }

            if (!hasPayload) throw new Exception(_animator.name + " animator is missing an AnimationStateEvent with a pay-load of Select");

            _animator.SetTrigger(SELECT);
        }

        private void SelectComplete(AnimationStateEvent state)
        {
            foreach (var e in _animator.GetBehaviours<AnimationStateEvent>())
            {
                // Removes SelectComplete from all behaviours with the fired payload, so each
                // Select call produces a single callback.
                if (e.PayLoad == state.PayLoad) e.StateEnter -= SelectComplete;
            }

            if (_onSelectComplete != null) _onSelectComplete(this);
        }
    }
}
