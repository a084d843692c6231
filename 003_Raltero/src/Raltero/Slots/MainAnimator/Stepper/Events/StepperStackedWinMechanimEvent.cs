/*
 * Marker state behaviour whose enter callbacks MainStepperAnimator raises as StackedWinStateEnter.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.MainAnimator.Stepper.Events
{
    public class StepperStackedWinMechanimEvent : MechanimAnimationEvent
    {
    }
}
