/*
 * Animator state behaviour. FreeSpinsPopupIntro starts its hold timer when this state exits.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.Freespins
{
    public class FreeSpinsIntroFadeInCompleteAnimationEvent : MechanimAnimationEvent
    {}
}
