using Raltero.Slots.GameFeatures.Autoplay;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;


namespace Raltero.Slots.WinPresentation.Features.Conditions
{
    /// <summary>
    /// This condition was created for the special case.
    /// Usually we want to go down to 3d when there is No win, but for auto spins we would like to stay at the current state and go down to 3d after autospins are finished
    /// </summary>
    [SPKCondition("HasNoWinInAutoSpin")]
    public class HasNoWinInAutoSpinCondition : ICondition
    {
        private IWinDataProvider _winDataProvider;
        private IAutoSpinModel _autoSpinModel;

        [Inject]
        public HasNoWinInAutoSpinCondition(IWinDataProvider winDataProvider, IAutoSpinModel autoSpinModel)
        {
            _winDataProvider = winDataProvider;
            _autoSpinModel = autoSpinModel;
        }

        /// <summary>
        /// This is true only while auto spins are active. A no-win then stays in the current state,
        /// and the plain no-win condition handles the rest.
        /// </summary>
        public bool isMet()
        {
            return !_winDataProvider.HasWin() && _autoSpinModel.IsAutoSpins;
        }
    }
}
