using System;

namespace Raltero.Slots.Reels.Models.Exceptions
{
    /// <summary>
    /// Inform this exception when trying to register the tile states before register how many tiles the reels will contain.
    /// </summary>
    public class NoReelTilesCountRegisteredException : Exception
    {
        /// <summary>
        /// Used when tile states are registered before the tile counts.
        /// </summary>
        public NoReelTilesCountRegisteredException(string message) : base(message) { }
    }
}
