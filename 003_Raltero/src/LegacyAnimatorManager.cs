/*
 * Plays a clip on an Animation component. If a callback is given, it is called with its argument
 * once the clip's length has passed.
 */
using System;
using System.Collections;
using UnityEngine;
using com.norvedor.videobingo;

public class LegacyAnimatorManager : MonoBehaviour
{
    public void PlayAnimation(Animation animation, AnimationClip clip, Action<ILegacyAnimVO> callBack, ILegacyAnimVO callBackParams)
    {
        float animDuration = clip.length;
        string animationName = clip.name;
        // A clip is added only once per name, so a later clip with the same name plays the first
        // one.
        if(animation[animationName] == null) {
            animation.AddClip(clip, animationName);
        }
        animation.Play(animationName);
        
        if (callBack != null)
        {
            // Timed by a coroutine on this component, firing 0.1 s after the clip length.
            StartCoroutine(OnAnimationComplete(animDuration + 0.1f, callBack, callBackParams));
        }

    }


    private IEnumerator OnAnimationComplete(float duration, Action<ILegacyAnimVO> callBack, ILegacyAnimVO callBackParams)
    {
        yield return new WaitForSeconds(duration);
        
        callBack(callBackParams);
    }
}
