using System;

namespace Raltero.Slots.Reels.Models.Exceptions
{
    /// <summary>
    /// Inform this exception when trying to access an configuration for an animation not available.
    /// </summary>
    public class NoAnimationConfigException : Exception
    {
        /// <summary>
        /// Used for a missing animation configuration.
        /// </summary>
        public NoAnimationConfigException(string message) : base(message)
        {
        }
    }
}
