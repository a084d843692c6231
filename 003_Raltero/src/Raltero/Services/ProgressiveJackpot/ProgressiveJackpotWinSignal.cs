/*
 * Signal carrying the jackpot amount won, set once in the constructor.
 */
namespace Raltero.Services.ProgressiveJackpot {
    public class ProgressiveJackpotWinSignal {
        public readonly long JackpotAmountWin;

        public ProgressiveJackpotWinSignal(long wonAmount) {
            this.JackpotAmountWin = wonAmount;
        }
    }
}
