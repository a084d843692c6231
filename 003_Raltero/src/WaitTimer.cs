/*
 * Returns seconds unchanged; yielding this float makes CoroutineHandle wait.
 */
using UnityEngine;

public class WaitTimer
{
	public static float Wait(float second)
	{
		return second;
	}
}
