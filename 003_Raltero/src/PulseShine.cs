using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PulseShine : MonoBehaviour
{
    public float fadeTime = 0.5f;       // time to fade in and out
    public float holdTime;
    float _alpha = 1f;

    /// <summary>
    /// The sprite's authored alpha is the peak of each pulse. The object starts invisible.
    /// </summary>
    void Awake()
    {
        // get the alpha from the sprite color -- acts as the max desired alpha
        var sprite = gameObject.GetComponent<UISprite>();
        if (sprite != null)
        {
            _alpha = sprite.color.a;
        }

        TweenAlpha.Begin(gameObject, 0f, 0);
    }

    public void Animate()
    {
        StartCoroutine("RunAnimation");
    }

    IEnumerator RunAnimation()
    {
        TweenAlpha.Begin(gameObject, fadeTime, _alpha);
        // The fade-out starts after fade-in plus hold, for example 0.5 + holdTime.
        yield return new WaitForSeconds(fadeTime + holdTime);
        TweenAlpha.Begin(gameObject, fadeTime, 0f);
    }
}
