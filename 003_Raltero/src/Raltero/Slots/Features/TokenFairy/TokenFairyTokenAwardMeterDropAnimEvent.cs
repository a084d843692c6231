/*
 * Marker subtype that gives the meter-drop state the shared completion event.
 */
using Raltero.Slots.Features.TokenFairy;

namespace Raltero.Slots.Features.TokenFairy
{
    public class TokenFairyTokenAwardMeterDropAnimEvent : TokenFairyAnimationEvent
    {
    }
}
