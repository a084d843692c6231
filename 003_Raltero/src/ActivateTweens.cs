/*
 * Waits for a named EventManager event, then, after delay seconds, switches on every UITweener on
 * this object (or on it and its children) so their tweens start.
 */
using UnityEngine;

public class ActivateTweens : MonoBehaviour
{
	[SerializeField]
	private string triggerEvent;
	[SerializeField]
	private float delay;
	[SerializeField]
	private bool activateChildren;

	// Use this for initialization
	void Awake ()
	{
		EventManager.RegisterEvent(triggerEvent, Event_Activate);
	}

	void Event_Activate ( object[] param )
	{
		// Invoke finds the method by name, so DoActivate must keep this exact name.
		Invoke("DoActivate", delay);
	}

	void DoActivate ()
	{
		UITweener[] tweens = null;

		if (activateChildren)
		{
			tweens = gameObject.GetComponentsInChildren<UITweener>();
		}
		else
		{
			tweens = gameObject.GetComponents<UITweener>();
		}

		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].enabled = true;
		}
	}
}
