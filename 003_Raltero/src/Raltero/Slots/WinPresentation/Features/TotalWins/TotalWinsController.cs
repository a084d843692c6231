/*
 * Writes the free spins running total into the win count-up model's current amount. The total is
 * read from GameSpecificValues under the name of the runningTotalWin value. The extended variant
 * adds the provider's saved total win to it.
 */
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.WinPresentation.Features.WinCountUp;

namespace Raltero.Slots.WinPresentation.Features.TotalWins
{
    public class TotalWinsController
    {
        private readonly IWinCountUpModel winCountUpModel;
        private readonly IFreeSpinsModel freeSpinsModel;
        private readonly IWinDataProvider winDataProvider;

        public TotalWinsController(IWinCountUpModel winCountUpModel, IFreeSpinsModel freeSpinsModel, IWinDataProvider winDataProvider)
        {
            this.winCountUpModel = winCountUpModel;
            this.freeSpinsModel = freeSpinsModel;
            this.winDataProvider = winDataProvider;
        }

        public void ExecuteSetTotalWins()
        {
            // The stored value is cast to long.
            winCountUpModel.CurrentCountUpWinAmount = (long)freeSpinsModel.GameSpecificValues[FreespinsValues.runningTotalWin.ToString()];
        }

        public void ExecuteSetExtendedTotalWins()
        {
            var runningTotalWin = (long)freeSpinsModel.GameSpecificValues[FreespinsValues.runningTotalWin.ToString()];
            var extendedTotalWin = winDataProvider.SavedTotalWin;
            // Example: a running total of 500 and a saved total of 200 set the count-up amount to
            // 700.
            winCountUpModel.CurrentCountUpWinAmount = runningTotalWin + extendedTotalWin;
        }
    }
}
