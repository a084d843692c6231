/*
 * Exception for a failed products fetch that keeps the underlying cause as its inner exception.
 */
using System;

namespace Frame.Purchases
{
    public class ProductsFetchFailedException : Exception
    {
        public ProductsFetchFailedException(Exception innerException)
            : base("Products fetch failed", innerException)
        {
        }
    }
}
