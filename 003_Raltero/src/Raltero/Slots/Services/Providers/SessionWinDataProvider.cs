/*
 * Computes the win to show for the whole session from the injected spin, free-spins and session
 * sources. It picks the source by game situation and then applies any available token-fairy
 * multiplier.
 */
using Raltero.Slots.Features.TokenFairy.Models;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.Services.SpinService;
using Zenject;

namespace Raltero.Slots.Services.Providers
{
    public class SessionWinDataProvider : ISessionWinDataProvider
    {
        private ISpinDataProvider spinProvider;
        private IFreeSpinsModel freespinsProvider;
        private ISpinService spinService;
        private ITokenFairyAwardModel tokenFairyAwardModel;

        public long TotalSessionWin
        {
            get
            {
                // Priority order: a session containing tumbling spins uses the session's
                // accumulated win; otherwise a spin that exits free spins uses its
                // runningTotalWin; otherwise the current spin's own total win is used.
                var totalSessionWin = spinService.GetCurrentGameSession().ContainsTumblingSpins()
                    ? spinService.GetCurrentGameSession().GameSessionWin
                    : freespinsProvider.IsExitingFreeSpins
                        ? GetFreespinSessionWin()
                        : spinProvider.CurrentSpinResult.WinData.TotalWin;

                // The multiplier scales whichever value was chosen. For example, 200 with a
                // multiplier of 3 gives 600.
                if (tokenFairyAwardModel.IsMTFMultiplierAwardAvailable())
                {
                    totalSessionWin = totalSessionWin * tokenFairyAwardModel.MultiplierValue();
                }

                return totalSessionWin;
            }
        }

        [Inject]
        public void Init(ISpinDataProvider spinDataProvider, IFreeSpinsModel freespinsProvider, ISpinService spinService, ITokenFairyAwardModel tokenFairyAwardModel)
        {
            spinProvider = spinDataProvider;
            this.freespinsProvider = freespinsProvider;
            this.spinService = spinService;
            this.tokenFairyAwardModel = tokenFairyAwardModel;
	}

        /// <summary>
        /// Throws MissingFieldException when the current result lacks runningTotalWin. The stored
        /// value must unbox as a long.
        /// </summary>
        private long GetFreespinSessionWin()
        {
            var parameterName = FreespinsValues.runningTotalWin.ToString();
            if (spinProvider.CurrentSpinResult.GameSpecificValues.TryGetValue(parameterName, out var value)) return (long)value;
            throw new System.MissingFieldException("FreeSpinsRewardPM.Show > DataProvider.GameSpecificValues doesn't contain value for key " + parameterName);
        }
    }
}
