/*
 * Serializable list of tier configs plus a rollup-sync flag that WinTiersModel copies. It checks
 * that the tier ranges start at 0 and join up without gaps.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.WinTiersSystem
{
    [Serializable]
    public class WinTiersConfigVo
    {
        public List<WinTierConfig> winTierConfigs = new List<WinTierConfig>();
        public bool hardSyncWithWinRollup = false;
        /// <summary>
        /// The tiers are sorted by Minimum. The lowest must be exactly 0, and each Minimum must
        /// equal the previous Maximum within 0.0001. For example, [0,5), [5,20) passes, while
        /// [0,5), [6,20) fails at the second tier. An empty list is valid, and errorMessage is set
        /// only on failure.
        /// </summary>
        public bool IsValid(ref string errorMessage)
        {
            if (winTierConfigs.Count > 0)
            {
                List<WinTierConfig> ordered = winTierConfigs.OrderBy(x => x.Minimum).ToList();

                if (ordered.First().Minimum != 0)
                {
                    errorMessage = "Minimum value has to be 0";
                    return false;
                }
            
                for (int i = 1; i < ordered.Count; i++)
                {
                    if (Math.Abs(ordered[i].Minimum - ordered[i - 1].Maximum) > 0.0001)
                    {
                        errorMessage = "Values must be continuous, problem at " + ordered[i].Tier;
                        return false;
                    }
                }
            }
            
            return true;
        }
    }
}
