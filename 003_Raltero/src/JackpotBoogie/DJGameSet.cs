/*
 * Weighted list of multiplier prize items for the DJ game, built from one of three fixed tiers.
 * UpdateTier switches the tier and rebuilds the inherited item list from it.
 */
using System.Collections.Generic;

namespace JackpotBoogie
{
    public class DJGameSet : WeightedList<MultiplierPrizeItem>
    {
        /// <summary>
        /// Starts at tier 1. UpdateTier only ever stores values from 1 to 3.
        /// </summary>
        private int _currTier = 1;

        /// <summary>
        /// Each tier returns three items whose second arguments sum to 100. Any tier outside 1 to 3
        /// would produce an empty list.
        /// </summary>
        protected override IEnumerable<MultiplierPrizeItem> CreateWeightedList()
        {
            List<MultiplierPrizeItem> list = new List<MultiplierPrizeItem>();
            if (_currTier == 1)
            {
                list.Add(new MultiplierPrizeItem(1f, 30f));
                list.Add(new MultiplierPrizeItem(2f, 40f));
                list.Add(new MultiplierPrizeItem(3f, 30f));
                return list;
            }
            if (_currTier == 2)
            {
                list.Add(new MultiplierPrizeItem(1f, 40f));
                list.Add(new MultiplierPrizeItem(2f, 30f));
                list.Add(new MultiplierPrizeItem(4f, 30f));
                return list;
            }
            if (_currTier == 3)
            {
                list.Add(new MultiplierPrizeItem(1f, 40f));
                list.Add(new MultiplierPrizeItem(3f, 20f));
                list.Add(new MultiplierPrizeItem(5f, 40f));
                return list;
            }
            return list;
        }

        public void UpdateTier(int tier)
        {
            // Tiers outside 1 to 3 are ignored, which keeps the current tier and items unchanged.
            if (tier > 0 && tier < 4)
            {
                _currTier = tier;
                _items = new List<MultiplierPrizeItem>(CreateWeightedList());
            }
        }
    }
}
