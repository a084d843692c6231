/*
 * A metric value with its event type; it can be updated, copied, cleared, and flagged to persist.
 */
namespace Raltero.Metrics
{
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
