/*
 * Marker subtype that gives the idle state the shared completion event.
 */
using Raltero.Slots.Features.TokenFairy;

namespace Raltero.Slots.Features.TokenFairy
{
    public class TokenFairyTokenAwardIdleAnimEvent : TokenFairyAnimationEvent
    {
    }
}
