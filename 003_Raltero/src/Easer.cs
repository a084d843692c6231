using UnityEngine;

/// <summary>
/// Frame-rate independent easing helpers.
/// </summary>
public static class Easer
{
	/// <summary>
	/// Moves current towards target, keeping retainPerFrame of the remaining distance per 60 Hz
	/// frame (0.9 keeps 90%), scaled by Time.deltaTime so other frame rates ease alike.
	/// </summary>
	public static Vector3 Towards(Vector3 current, Vector3 target, float retainPerFrame)
	{
		float retain = Mathf.Pow(retainPerFrame, Time.deltaTime * 60f);
		return target + (current - target) * retain;
	}
}
