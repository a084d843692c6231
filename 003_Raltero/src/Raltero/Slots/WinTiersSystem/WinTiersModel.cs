/*
 * Keeps tier configs keyed by tier. The config is validated on construction, which throws
 * ArgumentException when invalid. The tier with the highest Minimum is stretched to float.MaxValue
 * so every large multiple falls into it. The model answers range checks, tier lookups for a win,
 * durations and sounds. Dispose clears and nulls the map, so later calls throw.
 */
using System;
using Raltero.Slots.Logging;
using System.Linq;
using System.Collections.Generic;
using Raltero.Slots.WinPresentation.Features.WinTiersFlow;
using UnityEngine;

namespace Raltero.Slots.WinTiersSystem
{
   public class WinTiersModel : IDisposable
    {
        private Dictionary<WinTiers, WinTierConfig> winTierToConfig;
        /// <summary>
        /// Copied from the config and only exposed through IsHardSyncWithWinRollup.
        /// </summary>
        private bool isHardSyncWithWinRollup;

        public WinTiersModel(WinTiersConfigVo winTiersConfigVo)
        {
            isHardSyncWithWinRollup = winTiersConfigVo.hardSyncWithWinRollup;
            
            string errorMessage = String.Empty;
            if (!winTiersConfigVo.IsValid(ref errorMessage))
            {
                throw new ArgumentException("Please fix the following config error in SPK Configuration -> Win features -> Win Tiers Config: " + errorMessage);
            }
            
            winTierToConfig = new Dictionary<WinTiers, WinTierConfig>();
            foreach (WinTierConfig winTierConfig in winTiersConfigVo.winTierConfigs)
            {
                // Duplicate tiers throw here. An empty config passes validation and leaves the map
                // empty.
                winTierToConfig.Add(winTierConfig.Tier, winTierConfig);
            }
            AdjustMaxValue();
        }

        /// <summary>
        /// Finds the config with the largest Minimum; on a tie the first one found is kept. This
        /// changes the WinTierConfig object in the config's list, not a copy. For example, [0,5),
        /// [5,20) becomes [0,5), [5,MaxValue).
        /// </summary>
        private void AdjustMaxValue()
        {
            if (winTierToConfig.Count == 0)
            {
                return;
            }
            WinTierConfig lastWinTier = winTierToConfig.First().Value;
            foreach (WinTierConfig winTierConfig in winTierToConfig.Values)
            {
                if (lastWinTier.Minimum < winTierConfig.Minimum)
                {
                    lastWinTier = winTierConfig;
                }
            }

            lastWinTier.Maximum = float.MaxValue;
        }

        public bool IsWinWithinTriggerRangeOfTier(float win, WinTiers tier)
        {
            if (!winTierToConfig.ContainsKey(tier))
            {
                return false;
            }
            WinTierConfig tierConfig = winTierToConfig[tier];
            // The range is half-open, so with [0,5), [5,20) a multiple of exactly 5 belongs to the
            // second tier.
            bool isWithinRange = win >= tierConfig.Minimum && win < tierConfig.Maximum;
            
            if(isWithinRange == true)
                Log.INFO(tier.ToString());
            
            return isWithinRange;
        }

        public bool IsHardSyncWithWinRollup
        {
            get { return isHardSyncWithWinRollup; }
        }

        /// <summary>
        /// Tiers without a config throw KeyNotFoundException here, and so does every per-tier
        /// getter below.
        /// </summary>
        public List<WinTiersFlowStep> GetFlowStepsForTier(WinTiers tier)
        {
            return winTierToConfig[tier].Steps;
        }

        /// <summary>
        /// For example, steps of 1.5 and 2 seconds plus an ExtraAnimationTime of 0.5 give 4
        /// seconds.
        /// </summary>
        public float GetTotalDurationForTier(WinTiers tier)
        {
            float totalDuration = 0;
            foreach (WinTiersFlowStep step in GetFlowStepsForTier(tier))
            { 
                totalDuration +=  step.Duration;
            }
            totalDuration += winTierToConfig[tier].ExtraAnimationTime;
            return totalDuration;
        }
        
        public AudioClip GetTierSFX(WinTiers tier)
        {
            return winTierToConfig[tier].TierSFX;
        }

        public AudioClip GetTierSFXTerminator(WinTiers tier)
        {
            return winTierToConfig[tier].TierSFXTerminator;
        }

        public void Dispose()
        {
            winTierToConfig.Clear();
            winTierToConfig = null;
        }

        /// <summary>
        /// Returns the first matching tier in dictionary enumeration order. A negative multiple, a
        /// NaN multiple, or an empty config gives SmallWin1, even when SmallWin1 has no config.
        /// </summary>
        public WinTiers GetTierForWin(float win)
        {
            foreach (KeyValuePair<WinTiers,WinTierConfig> tierConfig in winTierToConfig)
            {
                if (win >= tierConfig.Value.Minimum && win < tierConfig.Value.Maximum)
                {
                    return tierConfig.Key;
                }
            }
            Log.INFO(win + " value not in win tier range, returning WinTiers.SmallWin1");
            return WinTiers.SmallWin1;
        }
    }   
}
