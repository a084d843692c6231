/*
 * A Mechanim state behaviour that raises OnStateComplete once per entry into a state, when
 * playback reaches 90% of its normalized time, and passes every update on to the base class.
 */
using Raltero.Slots.Animation;
using UnityEngine;

namespace Raltero.Slots.Features.TokenFairy
{
    public class TokenFairyAnimationEvent : MechanimAnimationEvent
    {
        private bool _isCompleteAnim;

        public event StateEventHandler OnStateComplete;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            // Re-arms the one-shot flag so each fresh entry into the state can fire again.
            _isCompleteAnim = false;
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // normalizedTime keeps growing across loops, so a looping state still fires only once
            // per entry.
            if (stateInfo.normalizedTime >= .9f && !_isCompleteAnim)
            {
                _isCompleteAnim = true;
                if (OnStateComplete != null)
                {
                    OnStateComplete(animator, stateInfo, layerIndex);
                }
            }
            base.OnStateUpdate(animator, stateInfo, layerIndex);
        }
    }
}
