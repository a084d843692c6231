using System.Collections.Generic;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Interfaces
{
    /// <summary>
    /// Same shape as the Raltero.Metrics interface, but it uses this namespace's property type.
    /// </summary>
    public interface IGameEvent
    {
        string MetricPath { get; }
        string EventName { get; }
        IDictionary<string, IGameEventProperty> Properties { get; }
    }
}
