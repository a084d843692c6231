/*
 * Condition that is met only when the win data provider reports a total win above zero, so a zero
 * or negative total counts as no win.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.Wof3d.Services.Providers.Conditions
{
    [SPKCondition("Wof3dHasGameSessionWin", false)]
    public class HasGameSessionWinCondition : ICondition
    {
        private IWinDataProvider _winDataProvider;

        public HasGameSessionWinCondition(IWinDataProvider winDataModel)
        {
            _winDataProvider = winDataModel;
        }

        public bool isMet()
        {
            return _winDataProvider.TotalWin > 0;
        }
    }
}
