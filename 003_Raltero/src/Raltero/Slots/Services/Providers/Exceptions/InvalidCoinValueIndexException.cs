/*
 * Exception that carries only a message, for an invalid coin value index.
 */
using System;

namespace Raltero.Slots.Services.Providers.Exceptions
{
    public class InvalidCoinValueIndexException : Exception
    {
        public InvalidCoinValueIndexException(string message) : base(message)
        {
        }
    }
}
