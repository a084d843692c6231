/*
 * Exception for a failed store inventory request, with the raw response JSON in its message.
 */
using System;

namespace Frame.Purchases
{
    public class StoreGetInventoryException : Exception
    {
        public StoreGetInventoryException(string json) : base("Store get inventory failed. Check response - " + json)
        {
            
        }
    }
}
