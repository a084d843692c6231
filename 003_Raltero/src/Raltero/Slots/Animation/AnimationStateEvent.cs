/*
 * Forwards a state machine's enter and exit callbacks to two assignable delegates, passing this
 * behaviour so a listener can read its serialized PayLoad to tell which state fired.
 */
using System;
using System.ComponentModel;
using UnityEngine;

namespace Raltero.Slots.Animation
{
    [Description("Use the PayLoad to check the animation")]
    public class AnimationStateEvent : StateMachineBehaviour
    {
        [SerializeField] private string _payLoad;
        public string PayLoad => _payLoad;

        /// <summary>
        /// Both delegates start as no-ops, so the callbacks can invoke them without a null check.
        /// </summary>
        public Action<AnimationStateEvent> StateExit = (AnimationStateEvent a) => { return; };
        public Action<AnimationStateEvent> StateEnter = (AnimationStateEvent a) => { return; };

        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            StateExit(this);
        }

        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            StateEnter(this);
        }
    }
}
