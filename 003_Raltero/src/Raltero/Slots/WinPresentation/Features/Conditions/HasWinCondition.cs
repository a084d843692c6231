/*
 * Condition that passes on the provider's HasWin result unchanged; unlike HasNoWin it ignores MTF
 * token awards, so both can be false at once.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.Conditions
{
    [SPKCondition("HasWin")]
    public class HasWinCondition : ICondition
    {
        private IWinDataProvider winDataProvider = null;

        [Inject]
        public HasWinCondition(IWinDataProvider winDataModel)
        {
            winDataProvider = winDataModel;
        }

        public bool isMet()
        {
            return winDataProvider.HasWin();
        }
    }
}
