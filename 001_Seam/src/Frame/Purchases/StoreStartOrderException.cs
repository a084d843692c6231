/*
 * Exception for a failed store order start, with the raw response JSON in its message.
 */
using System;

namespace Frame.Purchases
{
    public class StoreStartOrderException : Exception
    {
        public StoreStartOrderException(string json) : base("Store start order failed. Check response - " + json)
        {
            
        }
    }
}
