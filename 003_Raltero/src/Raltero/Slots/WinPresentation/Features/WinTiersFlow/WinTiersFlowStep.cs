/*
 * Serializable settings for one step of the win tiers flow: its tier, its duration, and whether it
 * can be skipped.
 */
using Raltero.Slots.WinTiersSystem;
using System;

namespace Raltero.Slots.WinPresentation.Features.WinTiersFlow
{
    [Serializable]
    public class WinTiersFlowStep
    {
        public WinTiers StepTier;
        public float Duration;
        public bool Skippable = true;

        public WinTiersFlowStep(WinTiers stepTier, float duration, bool skippable)
        {
            StepTier = stepTier;
            Duration = duration;
            Skippable = skippable;
        }
    }
}
