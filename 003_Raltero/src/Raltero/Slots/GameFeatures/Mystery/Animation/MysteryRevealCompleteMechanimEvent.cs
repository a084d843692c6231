/*
 * Empty MechanimAnimationEvent subtype with no members of its own.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.Mystery.Animation
{
    public class MysteryRevealCompleteMechanimEvent : MechanimAnimationEvent
    {}
}
