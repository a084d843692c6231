/*
 * Marker behaviour; exiting its state restores base music and completes the outro.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions.TransitionEvents
{
    public class FreeSpinsOutroCompletedEvent : MechanimAnimationEvent
    {
    }
}
