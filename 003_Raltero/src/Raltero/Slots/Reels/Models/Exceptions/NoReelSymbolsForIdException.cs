using System;

namespace Raltero.Slots.Reels.Models.Exceptions {
    /// <summary>
    /// Inform this exception to get the list of symbols for a specific ID.
    /// </summary>
    public class NoReelSymbolsForIdException : Exception {
        /// <summary>
        /// Used when no reel symbols exist for the requested ID.
        /// </summary>
        public NoReelSymbolsForIdException(string message) : base(message) { }
    }
}
