/*
 * Keeps the smallest value seen: an update replaces the stored current value only when the
 * incoming one is strictly smaller. Unlike the base rule, this value always persists, even when it
 * holds 0.
 */
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Interfaces;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Metrics;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.GameEventTypes
{
    internal class LowestGameEventProperty : BaseGameEventProperty
    {
        public LowestGameEventProperty(MetricValue metricValue) : base(GameEventType.Lowest, metricValue)
        {
        }
        
        public override void UpdateProperty(MetricValue property)
        {
            if (property < Value)
            {
                Value.Set((long)property.Current);
            }
        }
        
        public override bool ShouldPersist { get { return true; } }

        public override IGameEventProperty Copy()
        {
            return new LowestGameEventProperty(Value);
        }
    }
}
