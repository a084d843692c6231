/*
 * Empty subtype of MechanimAnimationEvent, distinguished from the others only by its type.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.Freespins
{
    public class FreeSpinsRewardAnimationEvent : MechanimAnimationEvent
    {}
}
