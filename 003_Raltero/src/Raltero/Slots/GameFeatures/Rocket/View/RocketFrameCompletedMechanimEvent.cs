/*
 * Marker behaviour that RocketView hooks to learn when the rocket frame state exits.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.Rocket.View
{
    public class RocketFrameCompletedMechanimEvent : MechanimAnimationEvent
    {
    }
}
