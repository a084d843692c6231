/*
 * Exception for a failed store order confirmation, with the raw response JSON in its message.
 */
using System;

namespace Frame.Purchases
{
    public class StoreConfirmOrderException : Exception
    {
        public StoreConfirmOrderException(string json) : base("Store confirm order failed. Check response - " + json)
        {
            
        }
    }
}
