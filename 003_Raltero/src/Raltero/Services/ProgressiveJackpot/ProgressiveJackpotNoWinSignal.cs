/*
 * Marker signal with no fields; only its type is delivered.
 */
namespace Raltero.Services.ProgressiveJackpot {
    public class ProgressiveJackpotNoWinSignal {
        public ProgressiveJackpotNoWinSignal() {}
    }
}
