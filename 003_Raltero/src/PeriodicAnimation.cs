/*
 * Restarts the sprite animation every time seconds after an initial delay.
 */
using UnityEngine;

public class PeriodicAnimation : MonoBehaviour
{
    private UISpriteAnimation _anim;

    public float time = 5.0f;
    public float delay;

    float _count;

    void Awake () {
        _anim = GetComponent<UISpriteAnimation>();
        // Starting at -delay puts the first restart at delay + time. Example: delay 2 and time 5
        // restart at 7, 12, 17 seconds.
        _count = -delay;
    }
    void Update () {

        _count += Time.deltaTime;

        if(_count >= time)
        {
            _anim.Reset();
            _count -= time;
        }


    }
}
