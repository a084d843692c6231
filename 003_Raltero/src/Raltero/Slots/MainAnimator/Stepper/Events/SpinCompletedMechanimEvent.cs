/*
 * Marker state behaviour whose enter callbacks MainStepperAnimator raises as
 * SpinCompleteStateEnter.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.MainAnimator.Stepper.Events
{
    public class SpinCompletedMechanimEvent : MechanimAnimationEvent
    {
    }
}
