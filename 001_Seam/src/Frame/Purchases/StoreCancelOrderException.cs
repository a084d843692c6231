/*
 * Exception for a failed store order cancellation, with the raw response JSON in its message.
 */
using System;

namespace Frame.Purchases
{
    public class StoreCancelOrderException : Exception
    {
        public StoreCancelOrderException(string json) : base("Store cancel order failed. Check response - " + json)
        {
            
        }
    }
}
