/*
 * Animator state marker for the free-spins selector's exit state.
 */
using Raltero.Slots.Animation;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Freespins.Selector.Stepper.Event
{
	public class FreespinsSelectorExitMechanimEvent : MechanimAnimationEvent
	{
	}
}
