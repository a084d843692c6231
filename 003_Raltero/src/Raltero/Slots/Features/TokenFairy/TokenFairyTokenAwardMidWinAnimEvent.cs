/*
 * Marker subtype that gives the mid-win state the shared completion event.
 */
using Raltero.Slots.Features.TokenFairy;

namespace Raltero.Slots.Features.TokenFairy
{
    public class TokenFairyTokenAwardMidWinAnimEvent : TokenFairyAnimationEvent
    {
    }
}
