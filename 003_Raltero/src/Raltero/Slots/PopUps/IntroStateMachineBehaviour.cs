/*
 * Animator state behaviour that, when its state exits, calls an IntroCompleteHandler on the
 * animator's GameObject if one is present. PopUp waits on this call.
 */
using UnityEngine;

namespace Raltero.Slots.PopUps
{
    public class IntroStateMachineBehaviour : StateMachineBehaviour
    {
        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            IntroCompleteHandler introCompleteHandler = animator.gameObject.GetComponent<IntroCompleteHandler>();
            if (introCompleteHandler != null)
            {
                introCompleteHandler.OnIntroComplete();
            }
        }
    }
}
