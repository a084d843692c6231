using System;

namespace Raltero.Slots.Reels.Models.Exceptions
{
    /// <summary>
    /// Inform this exception when trying to access a tile on an grid coordinate that is not available.
    /// </summary>
    public class NoTileForGridCoords : Exception
    {
        /// <summary>
        /// Thrown when the coordinate falls outside the registered grid.
        /// </summary>
        public NoTileForGridCoords(string message) : base(message) { }
    }
}
