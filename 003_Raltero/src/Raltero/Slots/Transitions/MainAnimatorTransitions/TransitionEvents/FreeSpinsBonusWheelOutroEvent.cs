/*
 * Marker behaviour whose state entry makes the view play the wheel-outro sound.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions.TransitionEvents
{
    public class FreeSpinsBonusWheelOutroEvent : MechanimAnimationEvent
    {
    }
}
