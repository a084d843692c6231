/*
 * Marker behaviour; entering its state starts the non-looping free-spins outro music.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions.TransitionEvents
{
    public class FreeSpinsOutroStartedEvent : MechanimAnimationEvent
    {
    }
}
