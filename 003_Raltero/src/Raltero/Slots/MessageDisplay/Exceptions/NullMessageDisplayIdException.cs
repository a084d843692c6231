/*
 * Thrown by RegisterView when the view id is null or empty.
 */
using System;

namespace Raltero.Slots.MessageDisplay.Exceptions
{
    public class NullMessageDisplayIdException : Exception
    {
        public NullMessageDisplayIdException(string message)
            : base(message)
        {
        }

    }
}
