/*
 * Marker state behaviour whose exit callbacks MainStepperAnimator raises as its camera-complete
 * event.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.MainAnimator.Stepper.Events
{
    public class CameraAnimationCompletedMechanimEvent : MechanimAnimationEvent
    {
    }
}
