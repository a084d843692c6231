/*
 * Marker behaviour whose OnStateExited tells the intro popup that its outro has finished.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.Freespins.IntroPopup.Events
{
    public class UniversalFreeSpinsIntroPopupOutroCompletedEvent : MechanimAnimationEvent
    {
    }
}
