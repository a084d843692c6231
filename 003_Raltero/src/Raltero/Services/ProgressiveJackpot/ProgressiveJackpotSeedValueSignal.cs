namespace Raltero.Services.ProgressiveJackpot {
    /// <summary>
    /// Wrapper class. Pass a seed value to broadcast a signal
    /// </summary>
    public class ProgressiveJackpotSeedValueSignal {
        public readonly long JackpotSeedValue;

        public ProgressiveJackpotSeedValueSignal(long seedValue) {
            this.JackpotSeedValue = seedValue;
        }
    }
}
