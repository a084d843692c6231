/*
 * Animator state behaviour that sets one keypad element to a configured state when its animator
 * state is entered, and optionally to another when it is exited. NONE on either side leaves the
 * element untouched. Other values are mapped to KeypadElementState and applied through a
 * KeyPadElementControllerExecutor, which finds the element in the scene.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Keypad
{
    public class AnimationStateKeyPadController : StateMachineBehaviour
    {
        /// <summary>
        /// Adds NONE to the three element states, and both the enter and exit hooks return early on
        /// it.
        /// </summary>
        public enum KeypadElementStateExt
        {
            NONE,
            ENABLED,
            DISABLED,
            HIDDEN,
        }

        [SerializeField] private KeypadElementStateExt _onStateEnter;
        [SerializeField] private KeypadElementStateExt _onStateExit;
        [SerializeField] private KeypadElementID _elementId;

        private KeyPadElementControllerExecutor _executor;

        /// <summary>
        /// Created on first use with the serialized ID, so later changes to _elementId do not reach
        /// the existing executor.
        /// </summary>
        private KeyPadElementControllerExecutor Executor
        {
            get
            {
                return _executor ?? (_executor = new KeyPadElementControllerExecutor(_elementId));
            }
        }

        /// <summary>
        /// NONE falls into the default branch and throws, so callers must filter it out first, as
        /// both hooks do.
        /// </summary>
        private KeypadElementState GetState(KeypadElementStateExt state)
        {
            switch (state)
            {
                case KeypadElementStateExt.ENABLED:
                    return KeypadElementState.ENABLED;
                case KeypadElementStateExt.DISABLED:
                    return KeypadElementState.DISABLED;
                case KeypadElementStateExt.HIDDEN:
                    return KeypadElementState.HIDDEN;
                default:
                    throw new ArgumentOutOfRangeException("state", state, null);
            }
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (_onStateEnter == KeypadElementStateExt.NONE) return;
            Executor.SetState(GetState(_onStateEnter));
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (_onStateExit == KeypadElementStateExt.NONE) return;
            Executor.SetState(GetState(_onStateExit));
        }
    }
}
