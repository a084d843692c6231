/*
 * Exception that passes its message to the base Exception and adds no other data.
 */
using System;

namespace Raltero.Slots.Reels.Views.Exceptions
{
    public class NoTileConfigSetupException : Exception
    {
        public NoTileConfigSetupException(string message) : base(message)
        {
        }
    }
}
