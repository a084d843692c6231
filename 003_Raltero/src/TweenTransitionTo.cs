/*
 * After delay seconds, moves, rotates and/or scales this object toward the target transform over
 * time seconds with the chosen easing, using iTween; each enabled flag starts its own tween.
 */
using UnityEngine;

public class TweenTransitionTo : MonoBehaviour 
{
	public Transform target;

	public bool position = true;
	public bool rotation = false;
	public bool scale = false;

	public float time = 1.0f;
	public float delay = 0.0f;
	public iTween.EaseType easeType = iTween.EaseType.linear;
	
	// Use this for initialization
	void Start () 
	{
		Invoke("Transition", delay);
	}

	void Transition ()
	{
		if (position)
			iTween.MoveTo(gameObject, iTween.Hash("position", target, "time", time, "easetype", easeType));

		if (rotation)
			iTween.RotateTo(gameObject, iTween.Hash("rotation", target, "time", time, "easetype", easeType));

		if (scale)
			iTween.ScaleTo(gameObject, iTween.Hash("scale", target, "time", time, "easetype", easeType));
	}
}
