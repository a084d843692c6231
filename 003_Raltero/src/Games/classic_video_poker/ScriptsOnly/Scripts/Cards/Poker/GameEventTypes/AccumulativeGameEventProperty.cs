/*
 * Accumulator-typed event property that keeps the base class's additive update, so each
 * UpdateProperty adds the incoming current value to the running total. Copy passes Value to the
 * base constructor, which copies it, so a copy shares no state with its source.
 */
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Interfaces;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Metrics;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.GameEventTypes
{
    public class AccumulativeGameEventProperty : BaseGameEventProperty
    {
        public AccumulativeGameEventProperty(ulong initialValue) : base(GameEventType.Accumulator, new MetricValue(initialValue))
        {
            
        }

        public AccumulativeGameEventProperty(MetricValue metricValue) : base(GameEventType.Accumulator, metricValue)
        {
            
        }
        
        public override IGameEventProperty Copy()
        {
            return new AccumulativeGameEventProperty(Value);
        }
    }
}
