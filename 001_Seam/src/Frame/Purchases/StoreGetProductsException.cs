/*
 * Exception for a failed store products request, with the raw response JSON in its message.
 */
using System;

namespace Frame.Purchases
{
    public class StoreGetProductsException : Exception
    {
        public StoreGetProductsException(string json) : base("Store get products failed. Check response - " + json)
        {
            
        }
    }
}
