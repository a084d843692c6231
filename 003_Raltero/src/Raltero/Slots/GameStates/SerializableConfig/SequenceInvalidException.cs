/*
 * Exception carrying only a message, thrown when a serialized sequence fails its IsValid check.
 */
using System;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    public class SequenceInvalidException : Exception
    {
        public SequenceInvalidException(string message) : base(message)
        {

        }
    }
}
