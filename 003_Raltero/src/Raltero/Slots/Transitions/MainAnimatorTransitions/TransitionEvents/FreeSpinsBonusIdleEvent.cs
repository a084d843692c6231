/*
 * Marker subclass of MechanimAnimationEvent that adds no members of its own.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions.TransitionEvents
{
    public class FreeSpinsBonusIdleEvent : MechanimAnimationEvent
    {
    }
}
