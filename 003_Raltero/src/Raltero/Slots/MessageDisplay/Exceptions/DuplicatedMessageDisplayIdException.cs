/*
 * Thrown by MessageDisplayPresenter.RegisterView when the id is already registered.
 */
using System;

namespace Raltero.Slots.MessageDisplay.Exceptions
{
    public class DuplicatedMessageDisplayIdException : Exception
    {
        public DuplicatedMessageDisplayIdException(string message)
            : base(message)
        {
        }
    }
}
