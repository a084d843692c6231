/*
 * Condition registered as "HasWinInFreespins" that holds when the free-spins model reports a
 * running total win above zero. The model is supplied through the constructor rather than an
 * [Inject] method.
 */
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.GameFeatures.Freespins.Conditions
{
    [SPKCondition("HasWinInFreespins")]
    public class HasWinInFreespinsCondition : ICondition
    {
        private IFreeSpinsModel freespinsModel;

        public HasWinInFreespinsCondition(IFreeSpinsModel freespinsModel)
        {
            this.freespinsModel = freespinsModel;
        }

        public bool isMet()
        {
            return freespinsModel.GetRunningTotalWin() > 0;
        }
    }
}
