/*
 * Condition met when the win data provider counts two or more win lines; the provider arrives
 * through the injected Initialize, so isMet needs that call first.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;


namespace Raltero.Slots.WinPresentation.Features.Conditions
{
    [SPKCondition("HasMoreThanOneWinLineCondition")]
    public class HasMoreThanOneWinLine : ICondition
    {
        IWinDataProvider winDataProvider = null;

        public bool isMet()
        {
            return winDataProvider.GetWinLineCount() > 1;
        }
        
        [Inject]
        public void Initialize(IWinDataProvider winDataProvider)
        {
            this.winDataProvider = winDataProvider;
        }
    }
}
