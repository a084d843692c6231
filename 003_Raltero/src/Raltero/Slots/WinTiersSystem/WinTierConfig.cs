/*
 * Serializable entry for one tier. It holds the half-open range [Minimum, Maximum) of win as a
 * multiple of bet, the flow steps, the extra time that the steps' durations are added to in
 * WinTiersModel, and the tier's start and end sounds.
 */
using System.Collections.Generic;
using Raltero.Slots.WinPresentation.Features.WinTiersFlow;
using UnityEngine;

namespace Raltero.Slots.WinTiersSystem
{
    [System.Serializable]
    public class WinTierConfig
    {
        public WinTiers Tier;
        public float Minimum;
        public float Maximum;
        public float ExtraAnimationTime;
        public AudioClip TierSFX;
        public AudioClip TierSFXTerminator;
        public List<WinTiersFlowStep> Steps;

        public WinTierConfig(
            WinTiers tier, 
            float minimum, 
            float maximum, 
            List<WinTiersFlowStep> steps,
            float extraAnimationTime,
            AudioClip tierSFX,
            AudioClip tierSFXTerminator)
        {
            Tier = tier;
            Minimum = minimum;
            Maximum = maximum;
            Steps = steps;
            ExtraAnimationTime = extraAnimationTime;
            TierSFX = tierSFX;
            TierSFXTerminator = tierSFXTerminator;
            // A null step list becomes an empty list, so GetTotalDurationForTier can iterate it
            // without a null check.
            if (Steps == null)
            {
                Steps = new List<WinTiersFlowStep>();
            }
        }
    }
}
