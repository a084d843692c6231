/*
 * Marker behaviour; exiting its state starts base music and completes the game intro.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions.TransitionEvents
{
    public class GameIntroCompletedEvent : MechanimAnimationEvent
    {
    }
}
