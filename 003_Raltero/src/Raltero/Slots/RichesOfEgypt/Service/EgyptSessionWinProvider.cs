/*
 * Reports the session's total win: the current spin's total win normally, and the free-spins
 * running total from the spin's game-specific values while free spins are exiting. Zenject calls
 * Init to supply both providers before TotalSessionWin is read.
 */
namespace Raltero.Slots.RichesOfEgypt.Service {
    using GameFeatures.Freespins;
    using Services.Providers;
    using System;
    using Zenject;

    public class EgyptSessionWinProvider : ISessionWinDataProvider {
        private ISpinDataProvider spinProvider;
        private IFreeSpinsModel freespinsProvider;

        [Inject]
        public void Init(ISpinDataProvider spinDataProvider, IFreeSpinsModel freespinsProvider) {
            spinProvider = spinDataProvider;
            this.freespinsProvider = freespinsProvider;
        }

        public long TotalSessionWin {
            get {
                if (freespinsProvider.IsExitingFreeSpins == false) {
                    return spinProvider.CurrentSpinResult.WinData.TotalWin;
                }

                return GetFreespinSessionWin();
            }
        }

        private long GetFreespinSessionWin() {
            string runningTotalWinValueKey = FreespinsValues.runningTotalWin.ToString();

            if (spinProvider.CurrentSpinResult.GameSpecificValues.TryGetValue(runningTotalWinValueKey, out object runningTotalWin)) {
                // The stored object is unboxed straight to long, so it must hold a boxed long; a
                // boxed int here would throw InvalidCastException.
                return (long) runningTotalWin;
            }

            // A missing running-total entry throws instead of falling back to zero.
            throw new MissingFieldException($"FreeSpinsRewardPM.Show > DataProvider.GameSpecificValues doesn't contain value for key {runningTotalWinValueKey}");
        }
    }
}
