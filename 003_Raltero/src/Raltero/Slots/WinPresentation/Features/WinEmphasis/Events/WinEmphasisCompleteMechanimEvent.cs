/*
 * Marker animator behaviour that WinEmphasisView looks up to detect the end of the emphasis.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.WinPresentation.Features.WinEmphasis.Events
{
    public class WinEmphasisCompleteMechanimEvent : MechanimAnimationEvent
    {
    }
}
