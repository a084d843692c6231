/*
 * Marker subtype reusing the 90% completion event for its own animator state.
 */
using Raltero.Slots.Features.TokenFairy;

namespace Raltero.Slots.Features.TokenFairy
{
    public class TokenFairyAwardFakeOutAnimEvent : TokenFairyAnimationEvent
    {
    }
}
