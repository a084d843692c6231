/*
 * Declares an animation event type that adds no members to MechanimAnimationEvent.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.WinPresentation.Animation
{
    public class WinHighlightCompletedMechanimEvent : MechanimAnimationEvent
    {
    }
}
