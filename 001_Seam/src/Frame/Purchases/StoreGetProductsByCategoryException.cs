/*
 * Exception for a failed store products-by-category request, with the raw response JSON in its
 * message.
 */
using System;

namespace Frame.Purchases
{
    public class StoreGetProductsByCategoryException : Exception
    {
        public StoreGetProductsByCategoryException(string json) : base("Store get products by category failed. Check response - " + json)
        {
            
        }
    }
}
