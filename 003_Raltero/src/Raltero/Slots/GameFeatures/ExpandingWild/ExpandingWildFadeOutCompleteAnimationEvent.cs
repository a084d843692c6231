/*
 * Animator behaviour the view listens to for exit from the fade-out state.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.ExpandingWild
{
    public class ExpandingWildFadeOutCompleteAnimationEvent : MechanimAnimationEvent
    {
    }
}
