/*
 * Signal carrying one flag that tells listeners whether the progressive jackpot is enabled.
 */
namespace Raltero.Services.ProgressiveJackpot {
    public class ProgressiveJackpotEnabledSignal {
        public readonly bool IsJackpotEnabled;

        public ProgressiveJackpotEnabledSignal(bool isJackpotEnabled) {
            this.IsJackpotEnabled = isJackpotEnabled;
        }
    }
}
