/*
 * Immutable messages for the start and end of a minigame, identified by a feature id string. The
 * end signal carries both times, so the span is EndTime minus StartTime with no need to keep the
 * begin signal.
 */
using System;

namespace Raltero.Modules.Games
{
    public class MinigameBeginSignal
    {
        public readonly string FeatureId;
        public readonly DateTime StartTime;
        public readonly int FeatureValue;


        public MinigameBeginSignal(string feature, DateTime startTime, int featureValue)
        {
            FeatureId = feature;
            StartTime = startTime;
            FeatureValue = featureValue;
        }
    }

    public class MinigameEndedSignal
    {
        public readonly string FeatureId;
        public readonly DateTime StartTime;
        public readonly DateTime EndTime;
        public readonly int FeatureValue;
        public readonly long TokensUsed;
        public readonly long FeatureTotal;

        /// <summary>
        /// featureValue is int, while tokensUsed and featureTotal are long. tokensUsed comes before
        /// featureValue among the parameters but after it among the fields.
        /// </summary>
        public MinigameEndedSignal(string feature, DateTime startTime, DateTime endTime, long tokensUsed, int featureValue, long featureTotal)
        {
            FeatureId = feature;
            StartTime = startTime;
            EndTime = endTime;
            FeatureValue = featureValue;
            TokensUsed = tokensUsed;
            FeatureTotal = featureTotal;
        }
    }
}
