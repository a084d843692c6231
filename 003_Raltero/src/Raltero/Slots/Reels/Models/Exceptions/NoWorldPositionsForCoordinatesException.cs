using System;

namespace Raltero.Slots.Reels.Models.Exceptions {
    /// <summary>
    /// Inform this exception when trying to access a World position for a specific coordinate.
    /// </summary>
    public class NoWorldPositionsForCoordinatesException : Exception {
        /// <summary>
        /// Used when no world position exists for a given coordinate.
        /// </summary>
        public NoWorldPositionsForCoordinatesException(string message) : base(message) { }
    }
}
