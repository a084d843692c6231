/*
 * Moves an object along a polyline at a constant speed. LinearPathMove adds up the segment
 * lengths, divides by time to get a speed, and adds a LinearPathMover. The mover jumps to the
 * first point and then chains one linear iTween MoveTo per segment, with each completion calling
 * MotionStep again.
 */
using UnityEngine;

public static class iTweenExt
{
    public static void LinearPathMove(GameObject obj, Vector3[] path, float time, bool isLocal = true)
    {
        float dist = 0;
        for (int i = 1; i < path.Length; i++)
            dist += Vector3.Distance(path[i - 1], path[i]);

        // Example: points (0,0,0), (3,4,0) and (3,4,5) give a distance of 5 + 5 = 10, so a time of
        // 2 gives a speed of 5.
        float speed = dist / time;
        LinearPathMover p = obj.AddComponent<LinearPathMover>();
        p.StartMotion(path, speed, isLocal);
    }
}

public class LinearPathMover : MonoBehaviour
{
    Vector3[] path;
    float speed;
    bool isLocal;

    int index;
    public void StartMotion(Vector3[] p, float s, bool l)
    {
        path = p;
        speed = s;
        isLocal = l;
        // Index starts at 1 because the object is placed directly on path[0].
        index = 1;
        if (isLocal)
            transform.localPosition = path[0];
        else
            transform.position = path[0];
        MotionStep();
    }

    void MotionStep()
    {
        if (index >= path.Length)
        {
            // Removes only this component; the GameObject stays where the last segment left it.
            Destroy(this);
            return;
        }

        iTween.MoveTo(gameObject, iTween.Hash("position", path[index], "speed", speed, "islocal", isLocal, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "MotionStep"));
        index++;
    }
}
