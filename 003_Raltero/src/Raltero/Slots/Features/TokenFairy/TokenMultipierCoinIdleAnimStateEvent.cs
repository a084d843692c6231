using Raltero.Slots.Animation;
using Raltero.Slots.Features.TokenFairy;

namespace Raltero.Slots.Features.TokenFairy
{
    /// <summary>
    /// An callback for when the multiplier fairy enters into the idle coin state, basically floating with multiplier plus.
    /// </summary>
    public class TokenMultipierCoinIdleAnimStateEvent : TokenFairyAnimationEvent
    {
    }
}
