/*
 * Condition met only when the provider reports no win and IsMTFTokenAwardAvailable is false; a
 * spin with no win but an available MTF token award therefore does not count as no win.
 */
using Raltero.Slots.Features.TokenFairy.Models;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;


namespace Raltero.Slots.WinPresentation.Features.Conditions
{
    [SPKCondition("HasNoWin")]
    public class HasNoWinCondition : ICondition
    {
        private IWinDataProvider winDataProvider = null;
        private ITokenFairyAwardModel _mtfModel;

        public HasNoWinCondition(IWinDataProvider winDataModel, ITokenFairyAwardModel mtfModel)
        {
            winDataProvider = winDataModel;
            _mtfModel = mtfModel;
        }

        public bool isMet()
        {
            return !winDataProvider.HasWin() && !_mtfModel.IsMTFTokenAwardAvailable();
        }
    }
}
