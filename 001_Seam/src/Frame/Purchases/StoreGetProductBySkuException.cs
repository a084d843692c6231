/*
 * Exception for a failed store product-by-SKU lookup, with the raw response JSON in its message.
 */
using System;

namespace Frame.Purchases
{
    public class StoreGetProductBySkuException : Exception
    {
        public StoreGetProductBySkuException(string json) : base("Store get product by sku failed. Check response - " + json)
        {
            
        }
    }
}
