/*
 * Inspector settings for the reveal: the scatter symbol ID to search for, the sliding curve, and
 * two timing values.
 */
using UnityEngine;

namespace Raltero.Slots.GameFeatures.RevealingScatter
{
	[System.Serializable]
	public class RevealingScatterVO
	{
		[SerializeField] public string scatterSymbolID;
		
		[SerializeField] public AnimationCurve SlidingCurve;
		
		[SerializeField] public float DelayBetweenReveal = 0.5f;
		[SerializeField] public float TimeToWaitToDispose = 2f;
	}
}
