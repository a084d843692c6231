/*
 * Shared base for event properties: it holds a MetricValue together with its GameEventType, adds
 * incoming values by default, and lets subclasses override how updates combine and whether the
 * value should persist.
 */
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Interfaces;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Metrics;
using Games.classic_video_poker.ScriptsOnly.Scripts.Utils;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.GameEventTypes
{
    public abstract class BaseGameEventProperty : IGameEventProperty
    {
        public MetricValue Value { get; private set; }
        public GameEventType GameEventType { get; private set; }

        public BaseGameEventProperty(GameEventType gameEventType, MetricValue metricValue)
        {
            Validation.CheckNotNull(metricValue, "metricValue");
            // The argument is copied, so later changes to the caller's MetricValue do not reach
            // this property, and changes here do not reach the caller.
            Value = metricValue.Copy();
            GameEventType = gameEventType;
        }

        public virtual void UpdateProperty(MetricValue metricValue)
        {
            Value.Add(metricValue);
        }

        /// <summary>
        /// By default, only a nonzero current value is worth persisting.
        /// </summary>
        public virtual bool ShouldPersist { get { return (Value.Current != 0); } }

        public virtual void Clear()
        {
            Value.Clear();
        }

        public abstract IGameEventProperty Copy();
    }
}
