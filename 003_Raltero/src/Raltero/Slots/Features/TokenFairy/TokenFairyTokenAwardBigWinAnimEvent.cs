/*
 * Marker subtype that gives the big-win state the shared completion event.
 */
using Raltero.Slots.Features.TokenFairy;

namespace Raltero.Slots.Features.TokenFairy
{
    public class TokenFairyTokenAwardBigWinAnimEvent : TokenFairyAnimationEvent
    {
    }
}
