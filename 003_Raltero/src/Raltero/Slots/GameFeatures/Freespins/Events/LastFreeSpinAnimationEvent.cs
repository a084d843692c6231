/*
 * Marker animator behaviour that adds no members to MechanimAnimationEvent.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.Freespins.Events
{
    public class LastFreeSpinAnimationEvent : MechanimAnimationEvent
    {
    }
}
