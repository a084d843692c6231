/*
 * Keeps the largest value seen: an update replaces the stored current value only when the incoming
 * one is strictly greater. Set leaves Base untouched, so Delta shows the rise since the last
 * Commit.
 */
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Interfaces;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Metrics;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.GameEventTypes
{
    internal class HighestGameEventProperty : BaseGameEventProperty
    {
        public HighestGameEventProperty(MetricValue metricValue) : base(GameEventType.Highest, metricValue)
        {
        }
        
        public override void UpdateProperty(MetricValue property)
        {
            if (property > Value)
            {
                Value.Set((long)property.Current);
            }
        }

        public override IGameEventProperty Copy()
        {
            return new HighestGameEventProperty(Value);
        }
    }
}
