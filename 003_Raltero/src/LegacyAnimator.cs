using UnityEngine;

public class LegacyAnimator : MonoBehaviour {

    //------------------------------------------------------------------------------------------
    // Statics
    //------------------------------------------------------------------------------------------
    private const int ROTATION_FACTOR = 3;

    public static AnimationClip GetRotationAnim(Vector3 fromRotation, Vector3 toRotation, float startTime, float endTime) {
        AnimationClip clip = new AnimationClip();
        AnimationCurve rotX = new AnimationCurve();
        AnimationCurve rotY = new AnimationCurve();
        AnimationCurve rotZ = new AnimationCurve();
        AnimationCurve rotW = new AnimationCurve();

        Quaternion fromQuat = Quaternion.Euler(fromRotation);
        Quaternion toQuat;
        float tempStartTime = startTime;
        float tempEnd = endTime;
        for(int i=1 ; i <= ROTATION_FACTOR; i++) {
            toQuat = Quaternion.Euler( fromRotation + i * ( ( toRotation - fromRotation ) / ROTATION_FACTOR ) );
            tempEnd = startTime + i * ( ( endTime - startTime ) / ROTATION_FACTOR );
            Vector4 start = new Vector4(fromQuat.x, fromQuat.y, fromQuat.z, fromQuat.w);
            Vector4 end = new Vector4(toQuat.x, toQuat.y, toQuat.z, toQuat.w);
            

            rotX.AddKey(tempStartTime, start.x);
            rotY.AddKey(tempStartTime, start.y);
            rotZ.AddKey(tempStartTime, start.z);
            rotW.AddKey(tempStartTime, start.w);

            float avg = tempStartTime + (tempEnd - tempStartTime) * 0.5f;
            rotX.Evaluate(avg);
            rotY.Evaluate(avg);
            rotZ.Evaluate(avg);
            rotW.Evaluate(avg);
            rotX.AddKey(tempEnd, end.x);
            rotY.AddKey(tempEnd, end.y );
            rotZ.AddKey(tempEnd, end.z );
            rotW.AddKey(tempEnd, end.w );


            fromQuat = toQuat;
            tempStartTime = tempEnd;
        }

        clip.legacy = true;
        clip.SetCurve("", typeof(Transform), "localRotation.x", rotX);
        clip.SetCurve("", typeof(Transform), "localRotation.y", rotY);
        clip.SetCurve("", typeof(Transform), "localRotation.z", rotZ);
        clip.SetCurve("", typeof(Transform), "localRotation.w", rotW);
        return clip;
    }

    public static AnimationClip GetScaleAnim(Vector3 from, Vector3 to, float startDuration, float endDuration) {
        AnimationClip clip = new AnimationClip();
        AnimationCurve curveX = AnimationCurve.EaseInOut(startDuration, from.x, endDuration, to.x);
        AnimationCurve curveY = AnimationCurve.EaseInOut(startDuration, from.y, endDuration, to.y);
        AnimationCurve curveZ = AnimationCurve.EaseInOut(startDuration, from.z, endDuration, to.z);

        clip.legacy = true;
        clip.SetCurve("", typeof(Transform), "localScale.x", curveX);
        clip.SetCurve("", typeof(Transform), "localScale.y", curveY);
        clip.SetCurve("", typeof(Transform), "localScale.z", curveZ);
        return clip;
    }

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
            animEvent.time = 0.9f; // 0.9 for smoothening
            animClip.AddEvent(animEvent);
        }

        animation.AddClip(animClip, animationName);
        animation.Play(animationName);

    }

    private void OnAnimationComplete(string animName) {
        Debug.LogError("[ Legacy Animator - On Animation Complete ] - " + animName);
    }
}
