/*
 * Animator state marker that UniversalFreeSpinsOutroPopup hooks for intro completion.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.Freespins.OutroPopup.Events
{
    public class UniversalFreeSpinsOutroPopupIntroCompletedEvent : MechanimAnimationEvent
    {
    }
}
