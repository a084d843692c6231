/*
 * Marker behaviour whose state entry makes the view play the wheel-intro sound.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions.TransitionEvents
{
    public class FreeSpinsBonusWheelIntroEvent : MechanimAnimationEvent
    {
    }
}
