/*
 * Declares a boost purchase service that is set up through Init and has one query for the wager
 * screen and one each for three in-game boosts; every query reports a bool with product info, or a
 * failure string.
 */
using System;

namespace com.norvedor.videobingo
{
    public interface IBingoBoostPurchaseService
    {
        void Init();
        void QueryForWagerScreenPurchase(Action<bool, PurchaseProductInfo> callback, Action<string> reportFail);
        void QueryForExtraDaubsPurchase(Action<bool, PurchaseProductInfo> callback, Action<string> reportFail);
        void QueryForExtraBallsPurchase(Action<bool, PurchaseProductInfo> callback, Action<string> reportFail);
        void QueryForSingleDaubPurchase(Action<bool, PurchaseProductInfo> callback, Action<string> reportFail);
    }
}
