/*
 * Holds a token amount that is set once in the constructor and cannot be changed afterwards.
 */
using Newtonsoft.Json;

namespace Frame.Purchases
{
    public class VirtualCurrencyOriginalData: BaseOriginalData
    {
        public long TokensAmount { get; private set; }
        public VirtualCurrencyOriginalData(long tokensAmount)
        {
            TokensAmount = tokensAmount;
        }
    }
}
