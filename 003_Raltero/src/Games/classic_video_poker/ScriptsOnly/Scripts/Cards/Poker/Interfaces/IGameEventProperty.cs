using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.GameEventTypes;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Metrics;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Interfaces
{
    /// <summary>
    /// Mirrors the Raltero.Metrics interface, with MetricValue and GameEventType taken from this
    /// namespace's imports.
    /// </summary>
    public interface IGameEventProperty
    {
        MetricValue Value { get; }
        GameEventType GameEventType { get; }
        void UpdateProperty(MetricValue value);

        IGameEventProperty Copy();
        bool ShouldPersist { get; }

        void Clear();
    }
}
