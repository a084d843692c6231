/*
 * Relays each animator state enter and exit to the GameObject returned by GetAnimationManager. It
 * delivers them as IAnimationEvent OnEnter and OnExit calls through ExecuteEvents, with no event
 * data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.norvedor.videobingo
{
    public class AnimEventListener : StateMachineBehaviour
    {
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Until gameObjectRefs is set, state changes are dropped rather than queued, so no
            // completion reaches the manager.
            if (ReferenceCache.instance.gameObjectRefs == null)
            {
                return;
            }
            ExecuteEvents.Execute<IAnimationEvent>(ReferenceCache.instance.gameObjectRefs.GetAnimationManager().gameObject, null,
                (x, y) => x.OnEnter(animator));
        }

        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (ReferenceCache.instance.gameObjectRefs == null)
            {
                return;
            }
            ExecuteEvents.Execute<IAnimationEvent>(ReferenceCache.instance.gameObjectRefs.GetAnimationManager().gameObject, null,
                (x, y) => x.OnExit(animator));
        }
    }
}
