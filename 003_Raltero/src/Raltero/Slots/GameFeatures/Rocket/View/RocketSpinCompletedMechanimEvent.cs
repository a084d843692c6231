/*
 * Marker behaviour that RocketView hooks to learn when the rocket spin state exits.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.Rocket.View
{
    public class RocketSpinCompletedMechanimEvent : MechanimAnimationEvent
    {
    }
}
