/*
 * Builds legacy AnimationClips at runtime that drive a Transform's local rotation, scale or
 * position, and plays them on an Animation component. The static builders only create curves.
 * PlayAnim registers the clip on the component under a name and starts it, optionally adding an
 * event that calls OnAnimationComplete on this object. The empty path given to SetCurve makes each
 * curve target the Transform of the object that holds the Animation component.
 */
using UnityEngine;

public class LegacyAnimator : MonoBehaviour {

    //------------------------------------------------------------------------------------------
    // Statics
    //------------------------------------------------------------------------------------------
    private const int ROTATION_FACTOR = 3;

    /// <summary>
    /// Keys raw quaternion components rather than Euler angles. The turn is split into
    /// ROTATION_FACTOR equal Euler steps, so the component curves pass through each in-between
    /// orientation. Example: turning 0 to 90 degrees about y over 0 to 1.5 seconds gives keys at 0,
    /// 0.5, 1.0 and 1.5 s for 0, 30, 60 and 90 degrees.
    /// </summary>
    public static AnimationClip GetRotationAnim(Vector3 fromRotation, Vector3 toRotation, float startTime, float endTime) {
        AnimationClip clip = new AnimationClip();
        AnimationCurve rotX = new AnimationCurve();
        AnimationCurve rotY = new AnimationCurve();
        AnimationCurve rotZ = new AnimationCurve();
        AnimationCurve rotW = new AnimationCurve();

        Quaternion fromQuat = Quaternion.Euler(fromRotation);
        Quaternion toQuat;
        float segmentStart = startTime;
        float segmentEnd = endTime;
        for(int i=1 ; i <= ROTATION_FACTOR; i++) {
            // Each step is measured from the original start, so rounding does not build up across
            // steps.
            toQuat = Quaternion.Euler( fromRotation + i * ( ( toRotation - fromRotation ) / ROTATION_FACTOR ) );
            segmentEnd = startTime + i * ( ( endTime - startTime ) / ROTATION_FACTOR );
            Vector4 start = new Vector4(fromQuat.x, fromQuat.y, fromQuat.z, fromQuat.w);
            Vector4 end = new Vector4(toQuat.x, toQuat.y, toQuat.z, toQuat.w);
            

            // This start key has the same time as the previous segment's end key.
            rotX.AddKey(segmentStart, start.x);
            rotY.AddKey(segmentStart, start.y);
            rotZ.AddKey(segmentStart, start.z);
            rotW.AddKey(segmentStart, start.w);

            float avg = segmentStart + (segmentEnd - segmentStart) * 0.5f;
            rotX.Evaluate(avg);
            rotY.Evaluate(avg);
            rotZ.Evaluate(avg);
            rotW.Evaluate(avg);
            rotX.AddKey(segmentEnd, end.x);
            rotY.AddKey(segmentEnd, end.y );
            rotZ.AddKey(segmentEnd, end.z );
            rotW.AddKey(segmentEnd, end.w );


            fromQuat = toQuat;
            segmentStart = segmentEnd;
        }

        // Legacy clips are the kind the Animation component plays, and runtime SetCurve calls need
        // them.
        clip.legacy = true;
        clip.SetCurve("", typeof(Transform), "localRotation.x", rotX);
        clip.SetCurve("", typeof(Transform), "localRotation.y", rotY);
        clip.SetCurve("", typeof(Transform), "localRotation.z", rotZ);
        clip.SetCurve("", typeof(Transform), "localRotation.w", rotW);
        return clip;
    }

    public static AnimationClip GetScaleAnim(Vector3 from, Vector3 to, float startDuration, float endDuration) {
        AnimationClip clip = new AnimationClip();
        // Ease-in-out from the start value at startDuration to the end value at endDuration.
        AnimationCurve curveX = AnimationCurve.EaseInOut(startDuration, from.x, endDuration, to.x);
        AnimationCurve curveY = AnimationCurve.EaseInOut(startDuration, from.y, endDuration, to.y);
        AnimationCurve curveZ = AnimationCurve.EaseInOut(startDuration, from.z, endDuration, to.z);

        clip.legacy = true;
        clip.SetCurve("", typeof(Transform), "localScale.x", curveX);
        clip.SetCurve("", typeof(Transform), "localScale.y", curveY);
        clip.SetCurve("", typeof(Transform), "localScale.z", curveZ);
        return clip;
    }

    /// <summary>
    /// Writes localScale curves onto an existing clip instead of a new one, so they sit alongside
    /// the curves the clip already has for other properties.
    /// </summary>
    public static AnimationClip AppendScaleAnim(AnimationClip clip, Vector3 from, Vector3 to, float startDuration, float endDuration) {
        AnimationCurve curveX = AnimationCurve.EaseInOut(startDuration, from.x, endDuration, to.x);
        AnimationCurve curveY = AnimationCurve.EaseInOut(startDuration, from.y, endDuration, to.y);
        AnimationCurve curveZ = AnimationCurve.EaseInOut(startDuration, from.z, endDuration, to.z);

        clip.legacy = true;
        clip.SetCurve("", typeof(Transform), "localScale.x", curveX);
        clip.SetCurve("", typeof(Transform), "localScale.y", curveY);
        clip.SetCurve("", typeof(Transform), "localScale.z", curveZ);
        return clip;
    }

    public static AnimationClip GetMoveAnim(Vector3 from, Vector3 to, float startDuration, float endDuration) {
        AnimationClip clip = new AnimationClip();
        AnimationCurve curveX = AnimationCurve.EaseInOut(startDuration, from.x, endDuration, to.x);
        AnimationCurve curveY = AnimationCurve.EaseInOut(startDuration, from.y, endDuration, to.y);
        AnimationCurve curveZ = AnimationCurve.EaseInOut(startDuration, from.z, endDuration, to.z);
        
        clip.legacy = true;
        clip.SetCurve("", typeof(Transform), "localPosition.x", curveX);
        clip.SetCurve("", typeof(Transform), "localPosition.y", curveY);
        clip.SetCurve("", typeof(Transform), "localPosition.z", curveZ);
        return clip;
    }

    /// <summary>
    /// Same as AppendScaleAnim, but for localPosition.
    /// </summary>
    public static AnimationClip AppendMoveAnim(AnimationClip clip, Vector3 from, Vector3 to, float startDuration, float endDuration) {
        AnimationCurve curveX = AnimationCurve.EaseInOut(startDuration, from.x, endDuration, to.x);
        AnimationCurve curveY = AnimationCurve.EaseInOut(startDuration, from.y, endDuration, to.y);
        AnimationCurve curveZ = AnimationCurve.EaseInOut(startDuration, from.z, endDuration, to.z);
        
        clip.legacy = true;
        clip.SetCurve("", typeof(Transform), "localPosition.x", curveX);
        clip.SetCurve("", typeof(Transform), "localPosition.y", curveY);
        clip.SetCurve("", typeof(Transform), "localPosition.z", curveZ);
        return clip;
    }

    public void PlayAnim(Animation animation, AnimationClip animClip, string animationName, bool fireEvent = false) {

        if( fireEvent) {
            AnimationEvent animEvent = new AnimationEvent();
            animEvent.functionName = "OnAnimationComplete";
            animEvent.stringParameter = animationName;
            // Event time is in seconds from the clip start, not a fraction of the clip's length.
            animEvent.time = 0.9f; // 0.9 for smoothening
            animClip.AddEvent(animEvent);
        }

        // The clip is registered under animationName, and the event passes that same name back.
        animation.AddClip(animClip, animationName);
        animation.Play(animationName);

    }

    /// <summary>
    /// Reached by name through the animation event, so nothing in this class calls it; it only
    /// logs.
    /// </summary>
    private void OnAnimationComplete(string animName) {
        Debug.LogError("[ Legacy Animator - On Animation Complete ] - " + animName);
    }
}
