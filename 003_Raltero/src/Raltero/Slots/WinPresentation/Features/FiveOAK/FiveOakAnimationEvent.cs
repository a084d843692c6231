/*
 * Empty subclass of MechanimAnimationEvent that FiveOAKPopupView looks up on its Animator to learn
 * when the popup animation exits.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.WinPresentation.Features.FiveOAK
{
    public class FiveOakAnimationEvent : MechanimAnimationEvent
    {
    }
}
