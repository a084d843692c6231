using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Anticipation.Conditions
{
    /// <summary>
    /// Met when the reels stopped so far hold free spins symbols.
    /// </summary>
    public interface IHasFreespinsOnReelsCondition : ICondition
    {
    }
}
