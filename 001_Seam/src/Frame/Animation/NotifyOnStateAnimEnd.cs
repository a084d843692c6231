/*
 * Fires StateAnimEnd once per entry into the state, on the first update where the normalized time
 * reaches 1.
 */
using System;
using UnityEngine;

namespace Frame.Animation
{
    public class NotifyOnStateAnimEnd: StateMachineBehaviour
    {
        private bool _triggered;
        public event Action StateAnimEnd;
        
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Entering the state again clears the flag, so the event can fire again on the next
            // pass.
            _triggered = false;
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // On looping clips normalizedTime keeps growing past 1, so the flag is what stops
            // repeat calls.
            if (_triggered || stateInfo.normalizedTime < 1f) return;

            _triggered = true;
            StateAnimEnd?.Invoke();
        }
    }
}
