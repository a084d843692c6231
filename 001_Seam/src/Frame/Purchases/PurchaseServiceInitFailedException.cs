/*
 * Exception with no message or inner exception, for a failed purchase service initialisation.
 */
using System;

namespace Frame.Purchases
{
    public class PurchaseServiceInitFailedException : Exception
    {
        public PurchaseServiceInitFailedException() : base()
        {
        }
    }
}
