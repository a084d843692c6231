/*
 * Raises StateEntered with the entered state's info each time the Animator enters the state
 * carrying this behaviour.
 */
using System;
using UnityEngine;

namespace Frame.Animation
{
    public class NotifyOnEnterState : StateMachineBehaviour
    {
        public event Action<AnimatorStateInfo> StateEntered;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            StateEntered?.Invoke(stateInfo);
        }
    }
}
