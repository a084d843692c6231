/*
 * An exception type that carries no message or data of its own.
 */
using System;

namespace Frame.Legal
{
    public class ValidateAndRetrieveHandlerException : Exception
    {
        public ValidateAndRetrieveHandlerException()
        {
        }
    }
}
