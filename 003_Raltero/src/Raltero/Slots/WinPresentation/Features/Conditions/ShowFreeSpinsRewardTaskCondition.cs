/*
 * Decides whether the free-spins reward task runs. It is met when the round has a positive running
 * total win, or when the current spin has a win or a big win.
 */
using System;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.Conditions
{
    public class ShowFreeSpinsRewardTaskCondition : ICondition
    {
        private IWinDataProvider winDataProvider;
        private IFreeSpinsModel freeSpinsModel;
        
        /// <summary>
        /// Dependencies arrive by method injection, so isMet may only be called after the container
        /// has run Init.
        /// </summary>
        [Inject]
        public void Init(IWinDataProvider winDataProvider, IFreeSpinsModel freeSpinsModel)
        {
            this.winDataProvider = winDataProvider;
            this.freeSpinsModel = freeSpinsModel;
        }
        
        public bool isMet()
        {
            long runningTotalWin = 0;
            // A missing key leaves the running total at 0. A value that is present is converted to
            // a long, so both numeric and numeric-string values work.
            if (freeSpinsModel.GameSpecificValues.TryGetValue(FreespinsValues.runningTotalWin.ToString(), out object runningTotalWinObj))
            {
                runningTotalWin = Convert.ToInt64(runningTotalWinObj);
            }
            return runningTotalWin > 0
                   || winDataProvider.HasWin() 
                   || winDataProvider.HasBigWin;
        }
    }
}
