/*
 * Sequence condition that is met only while the free-spins model reports a running total win above
 * zero, letting a sequence branch on whether free spins paid anything.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Games.ScriptsOnly.Scripts.Features.Freespins.Conditions
{
    [SPKCondition("HasNonZeroFreespinsWin", inverted: false)]
    public class HasNonZeroFreespinsWinCondition : ICondition
    {
        private IFreeSpinsModel _freeSpinsModel;

        public HasNonZeroFreespinsWinCondition(IFreeSpinsModel freeSpinsModel)
        {
            _freeSpinsModel = freeSpinsModel;
        }

        public bool isMet()
        {
            return _freeSpinsModel.GetRunningTotalWin() > 0;
        }
    }
}
