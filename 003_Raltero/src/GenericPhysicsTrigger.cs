/*
 * Forwards Unity's 2D and 3D trigger enter and exit callbacks to subscribers as the other
 * collider's transform, so other scripts can react without their own trigger handlers.
 */
using System;
using UnityEngine;

public class GenericPhysicsTrigger : MonoBehaviour
{
	public event Action<Transform> onEnter;

	public event Action<Transform> onExit;

	void OnTriggerEnter2D(Collider2D other)
	{
		// The null check skips raising the event when nobody has subscribed.
		if (onEnter != null)
		{
			onEnter(other.transform);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (onEnter != null)
		{
			onEnter(other.transform);
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (onExit != null)
		{
			onExit(other.transform);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (onExit != null)
		{
			onExit(other.transform);
		}
	}
}
