/*
 * Two minigame signal payloads: an integer value tied to a feature id, and a finished minigame's
 * tokens used, tokens gained, and start and end times.
 */
using System;

namespace Raltero.Modules.Games
{
    public class MinigameExtraSignal
    {
        public readonly string FeatureId;
        public readonly int FeatureValue;

        public MinigameExtraSignal(string feature, int featureValue)
        {
            FeatureId = feature;
            FeatureValue = featureValue;
        }
    }

    public class MinigameRewardSignal
    {
        public readonly string FeatureId;
        public readonly long TokensGained;
        public readonly DateTime MinigameStarted;
        public readonly DateTime MinigameEnd;
        public readonly long TokensUsed;

        /// <summary>
        /// tokensUsed comes before tokensGained in the arguments; for example ("x", 100, 500,
        /// start, end) records 100 used and 500 gained.
        /// </summary>
        public MinigameRewardSignal(string feature, long tokensUsed, long tokensGained, DateTime minigameStarted, DateTime minigameEnd)
        {
            TokensUsed = tokensUsed;
            FeatureId = feature;
            TokensGained = tokensGained;
            MinigameStarted = minigameStarted;
            MinigameEnd = minigameEnd;
        }
    }
}
