/*
 * Marker behaviour; the intro popup subscribes to its OnStateExited to start the hold or roll-up.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.Freespins.IntroPopup.Events
{
    public class UniversalFreeSpinsIntroPopupIntroCompletedEvent : MechanimAnimationEvent
    {
    }
}
