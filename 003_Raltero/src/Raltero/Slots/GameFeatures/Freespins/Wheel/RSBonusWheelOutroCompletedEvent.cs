using Raltero.Slots.Animation;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Freespins.Wheel
{
	/// <summary>
	/// Marker state behaviour for the wheel outro animation.
	/// </summary>
	public class RSBonusWheelOutroCompletedEvent : MechanimAnimationEvent
	{
	}
}
