/*
 * Marker subtype that gives the first simple-win state the completion event.
 */
using Raltero.Slots.Features.TokenFairy;

namespace Raltero.Slots.Features.TokenFairy
{
    public class TokenFairyTokenAwardSimpleWinOneAnimEvent : TokenFairyAnimationEvent
    {
    }
}
