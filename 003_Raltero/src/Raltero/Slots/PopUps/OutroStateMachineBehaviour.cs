/*
 * Animator state behaviour that, when its state exits, calls an OutroCompleteHandler on the
 * animator's GameObject if one is present. PopUp waits on this call.
 */
using UnityEngine;

namespace Raltero.Slots.PopUps
{
    public class OutroStateMachineBehaviour : StateMachineBehaviour
    {
        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            OutroCompleteHandler outroCompleteHandler = animator.gameObject.GetComponent<OutroCompleteHandler>();
            if (outroCompleteHandler != null)
            {
                outroCompleteHandler.OnOutroComplete();
            }
        }
    }
}
