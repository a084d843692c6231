using Raltero.Slots.Animation;
using Raltero.Slots.Features.TokenFairy;

namespace Raltero.Slots.Features.TokenFairy
{
    /// <summary>
    /// An callback for when the multiplier fairy enters into the exit state.
    /// </summary>
    public class TokenMultipierFairyExitAnimStateEvent : TokenFairyAnimationEvent
    {
    }
}
