/*
 * Extension helpers that scan an Animator's parameter list by index: two report whether a named
 * parameter, or a named trigger, exists, and one clears every trigger.
 */
using UnityEngine;

namespace Raltero.Slots.Animation
{
    public static class AnimationUtils
    {
        public static bool AnimatorHasParameter(this Animator animator, string parameterName)
        {
            // Linear scan that returns on the first name match, and false for an empty parameter
            // list.
            for (int i = 0; i < animator.parameterCount; i++)
            {
                if (animator.GetParameter(i).name == parameterName)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool AnimatorHasTrigger(this Animator animator, string parameterName)
        {
            for (int i = 0; i < animator.parameterCount; i++)
            {
                AnimatorControllerParameter parameter = animator.GetParameter(i);

                // Both type and name must match, so a Bool parameter that shares the trigger's
                // name still gives false.
                if (parameter.type == AnimatorControllerParameterType.Trigger && parameter.name == parameterName)
                {
                    return true;
                }
            }

            return false;
        }

        public static void ResetAllTriggers(Animator animator)
        {
            // An Animator on an inactive object is skipped entirely, so its triggers stay set.
            if (!animator.gameObject.activeInHierarchy)
            {
                return;
            }

            for (int i = 0; i < animator.parameterCount; i++)
            {
                AnimatorControllerParameter parameter = animator.GetParameter(i);

                if (parameter.type == AnimatorControllerParameterType.Trigger)
                {
                    animator.ResetTrigger(parameter.name);
                }
            }
        }
    }
}
