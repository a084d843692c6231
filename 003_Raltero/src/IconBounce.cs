using UnityEngine;

public class IconBounce : MonoBehaviour
{
    public Vector3 direction;               // the direction and magnitude to move (as position)
    public float time = 0.5f;                // time to get to full move
    public float delay = 0f;                // delay before moving
    public iTween.EaseType easeOutBounce = iTween.EaseType.easeOutQuad;
    public iTween.EaseType easeInBounce;

    Vector3 _pos;

    // Use this for initialization
    void Start()
    {
        _pos = transform.localPosition;
        Bounce();
    }

    /// <summary>
    /// Moves out over time/2 after delay, then back over time/2. With time 0.5 and delay 0 it moves
    /// out for 0.25 s, then back.
    /// </summary>
    void Bounce()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", _pos + direction, "islocal", true, "time", time / 2, "delay", delay, "easetype", easeOutBounce));
        // Fires when the outbound tween ends, at delay + time/2.
        Invoke("BounceBack", time / 2.0f + delay);
    }

    void BounceBack()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", _pos, "islocal", true, "time", time / 2, "easetype", easeInBounce));
    }
}
