/*
 * Records only the latest update: each UpdateProperty overwrites the current value with the
 * incoming one and leaves Base unchanged. The value is never persisted, whatever it holds.
 */
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Interfaces;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Metrics;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.GameEventTypes
{
    internal class MostRecentGameEventProperty : BaseGameEventProperty
    {
        public MostRecentGameEventProperty(MetricValue metricValue) : base(GameEventType.MostRecent, metricValue)
        {
        }
        
        public override void UpdateProperty(MetricValue property)
        {
            // When the new value is below Base, Delta reports 0 while Changed stays true.
            Value.Set((long)property.Current);
        }

        public override bool ShouldPersist { get { return false; } }
        
        public override IGameEventProperty Copy()
        {
            return new MostRecentGameEventProperty(Value);
        }
    }
}
