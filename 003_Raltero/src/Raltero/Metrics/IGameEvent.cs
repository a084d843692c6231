/*
 * A named event with a metric path and properties keyed by string.
 */
using System.Collections.Generic;

namespace Raltero.Metrics
{
    public interface IGameEvent
    {
        string MetricPath { get; }
        string EventName { get; }
        IDictionary<string, IGameEventProperty> Properties { get; }
    }
}
