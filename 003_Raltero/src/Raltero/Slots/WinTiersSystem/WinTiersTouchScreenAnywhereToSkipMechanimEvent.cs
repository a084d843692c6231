/*
 * Adds nothing to MechanimAnimationEvent; only its separate type distinguishes this event.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.WinTiersSystem
{
    public class WinTiersTouchScreenAnywhereToSkipMechanimEvent : MechanimAnimationEvent
    { }
}
