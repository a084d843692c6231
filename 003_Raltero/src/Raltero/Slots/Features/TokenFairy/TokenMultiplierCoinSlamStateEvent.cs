using Raltero.Slots.Features.TokenFairy;

namespace Raltero.Slots.Features.TokenFairy
{
    /// <summary>
    /// An callback for when the multiplier fairy enters into the coin slam state.
    /// </summary>
    public class TokenMultiplierCoinSlamStateEvent : TokenFairyAnimationEvent
    {
    }
}
