/*
 * An exception type that adds no message or data to the base Exception.
 */
using System;

namespace Raltero.Modules.Ads
{
    public class RequestRewardIdException : Exception
    {
        public RequestRewardIdException()
        {
        }
    }
}
