/*
 * Animator state behaviour. FreeSpinsPopupIntro raises AnimationCompleted when this state exits.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.Freespins
{
    public class FreeSpinsIntroFadeOutCompleteAnimationEvent : MechanimAnimationEvent
    { }
}
