/*
 * Weighted token prizes where every entry has weight 1, so frequency follows entry count:
 * multiplier 1 appears three times, 2, 3 and 4 twice each, and 5 once, ten entries in all.
 */
using System.Collections.Generic;

namespace JackpotBoogie
{
    public class TokenPrizeSet : WeightedList<TokenPrizeItem>
    {
        protected override IEnumerable<TokenPrizeItem> CreateWeightedList()
        {
            return new List<TokenPrizeItem>
            {
                new TokenPrizeItem(1, 1),
                new TokenPrizeItem(1, 1),
                new TokenPrizeItem(1, 1),
                new TokenPrizeItem(2, 1),
                new TokenPrizeItem(2, 1),
                new TokenPrizeItem(3, 1),
                new TokenPrizeItem(3, 1),
                new TokenPrizeItem(4, 1),
                new TokenPrizeItem(4, 1),
                new TokenPrizeItem(5, 1)
            };
        }
    }
}
