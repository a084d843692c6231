/*
 * Signal with one readonly flag telling listeners whether jackpot qualification was met.
 */
namespace Raltero.Services.ProgressiveJackpot {
    public class ProgressiveJackpotQualifiedSignal {
        public readonly bool IsQualifiedForJackpot;

        public ProgressiveJackpotQualifiedSignal(bool isQualified) {
            this.IsQualifiedForJackpot = isQualified;
        }
    }
}
