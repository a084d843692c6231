using System;
using UnityEngine;

namespace Raltero.Slots.Animation
{
    /// <summary>
    /// Base of the animator state events: subclasses mark a state, listeners subscribe to its
    /// enter and exit either with the animator arguments or without any. FireEventFor picks
    /// whether the argument-less events follow the state itself or the sub-state machine it sits in.
    /// </summary>
    public class MechanimAnimationEvent : StateMachineBehaviour
    {
        public delegate void StateEventHandler(Animator animator, AnimatorStateInfo stateInfo, int layerIndex);

        public enum EventType
        {
            STATE,
            SUB_STATE_MACHINE
        }

        [SerializeField]
        private EventType fireEventFor = EventType.STATE;

        public EventType FireEventFor
        {
            get { return fireEventFor; }
        }

        public event StateEventHandler OnStateEntered;
        public event StateEventHandler OnStateExited;
        public event Action OnEntered;
        public event Action OnExited;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (OnStateEntered != null)
            {
                OnStateEntered(animator, stateInfo, layerIndex);
            }

            if (FireEventFor == EventType.STATE && OnEntered != null)
            {
                OnEntered();
            }
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (OnStateExited != null)
            {
                OnStateExited(animator, stateInfo, layerIndex);
            }

            if (FireEventFor == EventType.STATE && OnExited != null)
            {
                OnExited();
            }
        }

        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
            if (FireEventFor == EventType.SUB_STATE_MACHINE && OnEntered != null)
            {
                OnEntered();
            }
        }

        public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
        {
            if (FireEventFor == EventType.SUB_STATE_MACHINE && OnExited != null)
            {
                OnExited();
            }
        }
    }
}
