/*
 * Animator state behaviour that raises OnEnterWithName and OnExitWithName, passing its serialized
 * EventName. FireEventFor, from the base class, chooses between a plain state's enter/exit and a
 * sub-state machine's enter/exit. The base handlers run first in every case.
 */
using System;
using Raltero.Slots.Animation;
using UnityEngine;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents
{
    public class MainAnimatorCustomMechanimEvent : MechanimAnimationEvent
    {
        public event Action<string> OnEnterWithName;
        public event Action<string> OnExitWithName;
        
        [SerializeField] 
        private string eventName = "";

        public string EventName
        {
            get { return eventName; }
        }
        
        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
            base.OnStateMachineEnter(animator, stateMachinePathHash);
            
            if (FireEventFor == EventType.SUB_STATE_MACHINE)
            {
                // ?.Invoke skips the call when nothing is subscribed.
                OnEnterWithName?.Invoke(EventName);
            }
        }

        public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
        {
            base.OnStateMachineExit(animator, stateMachinePathHash);
            
            if (FireEventFor == EventType.SUB_STATE_MACHINE)
            {
                OnExitWithName?.Invoke(EventName);
            }
        }
        
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
        
            if (FireEventFor == EventType.STATE)
            {
                OnEnterWithName?.Invoke(EventName);
            }
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateExit(animator, stateInfo, layerIndex);
            
            if (FireEventFor == EventType.STATE)
            {
                OnExitWithName?.Invoke(EventName);
            }
        }
    }
}
