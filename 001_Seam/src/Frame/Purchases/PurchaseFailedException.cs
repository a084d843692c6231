/*
 * Exception whose message combines a purchase error text with the product it concerned.
 */
using System;

namespace Frame.Purchases
{
    public class PurchaseFailedException : Exception
    {
        public PurchaseFailedException(string error, string product) : base("Error: " + error + ", Product: " + product)
        {
        }
    }
}
