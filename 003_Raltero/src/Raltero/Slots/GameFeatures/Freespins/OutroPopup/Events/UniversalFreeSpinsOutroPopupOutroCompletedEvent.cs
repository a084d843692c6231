/*
 * Animator state marker whose entry makes UniversalFreeSpinsOutroPopup finish and destroy itself.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.Freespins.OutroPopup.Events
{
    public class UniversalFreeSpinsOutroPopupOutroCompletedEvent : MechanimAnimationEvent
    {
    }
}
