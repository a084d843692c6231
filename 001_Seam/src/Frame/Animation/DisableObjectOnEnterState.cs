/*
 * A state machine behaviour that deactivates the Animator's GameObject as soon as the state it is
 * attached to is entered.
 */
using UnityEngine;

namespace Frame.Animation
{
    public class DisableObjectOnEnterState : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            animator.gameObject.SetActive(false);
        }
    }
}
