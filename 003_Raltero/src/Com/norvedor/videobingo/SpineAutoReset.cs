/*
 * Puts a Spine skeleton back in its setup pose shortly after an animation starts on it. Awake
 * caches the SkeletonAnimation on the same object, and Start subscribes to its state's Start
 * event. Each start runs a coroutine that waits nine end-of-frame steps and then calls
 * SetToSetupPose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

namespace com.norvedor.videobingo
{
    public class SpineAutoReset : MonoBehaviour
    {
        SkeletonAnimation _skeletonAnimation;

        void Awake()
        {
            _skeletonAnimation = this.gameObject.GetComponent<SkeletonAnimation>();
        }

        private void Start()
        {
            _skeletonAnimation.state.Start += SpineStart;
        }

        void SpineStart(Spine.AnimationState animState, int trackIndex)
        {
            // Each start event launches its own coroutine, so several starts close together reset
            // the pose several times.
            StartCoroutine( SetToSetupPose() );
        }

        IEnumerator SetToSetupPose()
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            _skeletonAnimation.skeleton.SetToSetupPose();
        }
    }
}
