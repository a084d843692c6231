/*
 * Fires a trigger on one of several animators from one string payload, such as a payload passed in
 * by an animation event.
 */
using Raltero.Modules.Games;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.AnimationDrivenAnimator
{
    public class AnimationTriggerThroughEvents : MonoBehaviour
    {
        public Animator[] animator;

        public void SetTrigger(string payload)
        {
            // The payload "1,Win" sets the trigger Win on animator[1].
            var splitArray = payload.Split(',');

            int animatorNum = int.Parse(splitArray[0]);
            string eventString = splitArray[1];
            if (animator != null)
            {
                animator[animatorNum].SetTrigger(eventString);
            }   
        }
    }
}
