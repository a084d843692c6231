using System;

namespace Raltero.Slots.Reels.Models.Exceptions
{
    /// <summary>
    /// Inform this exception when trying to access the visible tiles from the VisibleStoppedTilesModel and the model is not ready yet. The model is ready after the Bounceback has been shown on screen.
    /// </summary>
    public class VisibleStoppedTilesModelNotAvailableException: Exception
    {
        /// <summary>
        /// Thrown by VisibleStoppedTilesModel when a lookup happens before the reel has been
        /// registered.
        /// </summary>
        public VisibleStoppedTilesModelNotAvailableException(string message) : base(message) { }
    }
}
