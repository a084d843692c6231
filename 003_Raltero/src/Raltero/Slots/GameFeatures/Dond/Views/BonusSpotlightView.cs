/*
 * Drives a spotlight through the Animator bool "TurnOn" and reports completion through a callback.
 * Each request first compares the bool with the wanted state. If they already match, the callback
 * runs at once. Otherwise the callback is stored and a handler is attached to the StateEnter of
 * every AnimationStateEvent carrying the matching payload. The method throws if no such behaviour
 * exists, and only then flips the bool. When the marked state is entered, the handler detaches
 * itself from all behaviours with that payload and invokes the stored callback.
 */
using System;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Dond.Controllers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Views
{
    /// <summary>
    /// Turns the spotlight on or off easily and notifies on completion
    /// </summary>
    public class BonusSpotlightView : MonoBehaviour
    {
        [Tooltip("Requires a bool parameter \"TurnOn\" to transition to AnimationStateEvent animation state with a PayLoad of TurnOn")]
        private const string TURNON = "TurnOn";
        private const string TURNOFF = "TurnOff";
        [SerializeField] private Animator _animator;

        private DondMiniGameController _dondMiniGameController;

        [Inject]
        public void Init(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }
        
        public void TurnOnSpotlight(Action onComplete)
        {
            // Already on: finish immediately, since no transition would fire the state event.
            if (_animator.GetBool(TURNON))
            {
                onComplete();
                return;
            }
            var payLoadIsPresent = false;
            // Stored before subscribing so TurnOnComplete finds it when the state is entered.
            _onSwitchedOnComplete = onComplete;
            var animationStateEvents = _animator.GetBehaviours<AnimationStateEvent>();
            foreach (var state in animationStateEvents)
            {
                if (state.PayLoad != TURNON) continue;
                payLoadIsPresent = true;
                state.StateEnter += TurnOnComplete;
            }

            // Checked before SetBool, so a missing marker leaves the animator untouched.
            if (!payLoadIsPresent)
                throw new Exception(_animator.name +
                                    " animator is missing AnimationStateEvent with a pay-load of " + TURNON);
            // Set last, after the handlers are attached, so entering the state is observed.
            _animator.SetBool(TURNON, true);
        }

        private void TurnOnComplete(AnimationStateEvent state)
        {
            // Removes the handler from every behaviour sharing the entered payload, so later
            // entries into that state stop calling it.
            foreach (var animationStateEvent in _animator.GetBehaviours<AnimationStateEvent>())
            {
                if (animationStateEvent.PayLoad == state.PayLoad)
                    animationStateEvent.StateEnter -= TurnOnComplete;
            }

            _onSwitchedOnComplete?.Invoke();
        }

        public void TurnOffSpotlight(Action onComplete)
        {
            if (!_animator.GetBool(TURNON))
            {
                onComplete();
                return;
            }
            var payLoadIsPresent = false;
            _onSwitchedOffComplete = onComplete;
            var animationStateEvents = _animator.GetBehaviours<AnimationStateEvent>();
            foreach (var state in animationStateEvents)
            {
                if (state.PayLoad != TURNOFF) continue;
                payLoadIsPresent = true;
                state.StateEnter += TurnOffComplete;
            }

            if (!payLoadIsPresent)
                throw new Exception(_animator.name +
                                    " animator is missing AnimationStateEvent with a pay-load of " + TURNOFF);
            // Turning off clears the same "TurnOn" bool; "TurnOff" is only the payload that marks
            // the destination state.
            _animator.SetBool(TURNON, false);
        }

        private void TurnOffComplete(AnimationStateEvent state)
        {
            foreach (var animationStateEvent in _animator.GetBehaviours<AnimationStateEvent>())
            {
                if (animationStateEvent.PayLoad == state.PayLoad)
                    animationStateEvent.StateEnter -= TurnOffComplete;
            }

            _onSwitchedOffComplete?.Invoke();
        }

        /// <summary>
        /// No-op defaults keep the callbacks non-null before any request.
        /// </summary>
        private Action _onSwitchedOnComplete = () => { };
        private Action _onSwitchedOffComplete = () => { };
    }
}
