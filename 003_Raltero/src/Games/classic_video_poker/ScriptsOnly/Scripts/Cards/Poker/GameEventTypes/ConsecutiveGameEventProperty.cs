/*
 * Streak counter: a zero update resets the stored value to 0, and any other update adds to it.
 * Starting from 0, updates of 1, 1, 0, 1 leave it at 1.
 */
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Interfaces;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Metrics;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.GameEventTypes
{
    internal class ConsecutiveGameEventProperty : BaseGameEventProperty
    {
        public ConsecutiveGameEventProperty(MetricValue metricValue) : base(GameEventType.Consecutive, metricValue)
        {
        }
        
        public override void UpdateProperty(MetricValue property)
        {
            // Compares the incoming current value with 0 through MetricValue's ulong operator.
            if (property == 0)
            {
                Value.Set(0);
            }
            else
            {
                Value.Add(property);
            }
        }

        public override IGameEventProperty Copy()
        {
            return new ConsecutiveGameEventProperty(Value);
        }
    }
}
