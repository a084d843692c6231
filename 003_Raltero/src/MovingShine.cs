/*
 * Animate puts the object back at its Awake-time local position and sets its alpha to 0. A frame
 * later it fades in over fadeTime while tweening to moveTo over time, and it starts fading out
 * fadeTime before the move ends. With the defaults, it fades in over 0–0.5 s, moves over 0–3 s and
 * fades out over 2.5–3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingShine : MonoBehaviour
{
    public float time = 3f;             // time to move to
    public float fadeTime = 0.5f;       // time to fade in and out
    public Vector3 moveTo;              // the desired final position

    Vector3 _startPos;

    void Awake()
    {
        _startPos = this.transform.localPosition;
    }

    public void Animate()
    {
        StartCoroutine("RunAnimation");
    }

    IEnumerator RunAnimation()
    {
        transform.localPosition = _startPos;

        TweenAlpha.Begin(gameObject, 0f, 0);
        yield return new WaitForEndOfFrame();
        TweenAlpha.Begin(gameObject, fadeTime, 1);
        TweenPosition.Begin(gameObject, time, moveTo);
        yield return new WaitForSeconds(time - fadeTime);
        TweenAlpha.Begin(gameObject, fadeTime, 0);
    }
}
