/*
 * Weighted multipliers for party foul prizes: weights 35 and 25 give multiplier 1, and 17 and 23
 * give 2, so multiplier 1 holds 60 of the 100 total weight.
 */
using System.Collections.Generic;

namespace JackpotBoogie
{
    public class PartyFoulPrizeSet : WeightedList<MultiplierPrizeItem>
    {
        protected override IEnumerable<MultiplierPrizeItem> CreateWeightedList()
        {
            return new List<MultiplierPrizeItem>
            {
                new MultiplierPrizeItem(1, 35),
                new MultiplierPrizeItem(1, 25),
                new MultiplierPrizeItem(2, 17),
                new MultiplierPrizeItem(2, 23)
            };
        }
    }
}
