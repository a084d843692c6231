/*
 * Exception for a failed store order verification, with the raw response JSON in its message.
 */
using System;

namespace Frame.Purchases
{
    public class StoreVerifyOrderException : Exception
    {
        public StoreVerifyOrderException(string json) : base("Store verify order failed. Check response - " + json)
        {
            
        }
    }
}
