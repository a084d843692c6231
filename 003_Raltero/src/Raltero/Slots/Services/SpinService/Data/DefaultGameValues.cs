using Raltero.Slots.GameFeatures.Rocket.Data;

namespace Raltero.Slots.Services.SpinService.Data
{
    /// <summary>
    /// Used to keep the Gamevalues that should be returned by default (values default to null - we don't want to overwrite performer based on api values)
    /// </summary>
    public class DefaultGameValues
    {
        /// <summary>
        /// Null means no default is returned for this value, so values from the server are left as
        /// they are.
        /// </summary>
        public int? multiplier { get; set; }
        public int? freespins { get; set; }
        public bool? hotMode { get; set; }
        public int? freespinsRemaining { get; set; }
        public long? runningTotalWin { get; set; }
        public RocketWildInfo rocketWild { get; set; }
    }
}
