/*
 * Marker behaviour: the view plays wheel-spin sound on entry and completes the bonus on exit.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions.TransitionEvents
{
    public class FreeSpinsBonusCompletedEvent : MechanimAnimationEvent
    {
    }
}
