/*
 * Animator behaviour the view listens to for entry into the expand state.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.ExpandingWild
{
    public class ExpandingWildAnimationEvent : MechanimAnimationEvent
    {
    }
}
