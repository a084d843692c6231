/*
 * Holds tier thresholds and maps a win, taken as a multiple of the total bet, to the index of the
 * last threshold in list order that the multiple reaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Raltero.Slots.GameFeatures.Freespins
{
    [Serializable]
    public class FreeSpinsOutroTiersConfigVO
    {
        public List<float> tiers = new List<float>();

        public int GetTierBasedOnWinDividedByBet(int totalBet, long win)
        {
            var totalBetMultiple = (float) win / (float) totalBet;

            if (totalBetMultiple == 0)
            {
                return 0;
            }
            
            // Example: tiers [-1, 5, 20], bet 10, win 80 gives a multiple of 8. The last threshold
            // at or below 8 is 5, so the result is 1. If no threshold matches, Last throws.
            return tiers.IndexOf(tiers.Last(x => totalBetMultiple >= x));
        }
    }
}
