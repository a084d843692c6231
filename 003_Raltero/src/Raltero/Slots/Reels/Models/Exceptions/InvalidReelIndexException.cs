using System;

namespace Raltero.Slots.Reels.Models.Exceptions {
    /// <summary>
    /// Inform this exception when trying to access an index that is supposedly not available.
    /// </summary>
    public class InvalidReelIndexException : Exception {
        /// <summary>
        /// Thrown when a registered reel index is at or past the reel count.
        /// </summary>
        public InvalidReelIndexException(string message) : base(message) { }
    }
}
