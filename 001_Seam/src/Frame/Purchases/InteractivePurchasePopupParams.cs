/*
 * A pair of caller-supplied callbacks, one for starting a purchase and one for cancelling it.
 */
using System;

namespace Frame.Purchases
{
    public class InteractivePurchasePopupParams
    {
        public Action StartPurchase;
        public Action CancelPurchase;
    }
}
