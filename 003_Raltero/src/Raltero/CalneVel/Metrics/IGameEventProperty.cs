/*
 * Declares a metric property that holds a MetricValue, takes updates, can be copied or cleared,
 * and reports whether it should persist.
 */
namespace Raltero.CalneVel.Metrics {
  public interface IGameEventProperty {
    MetricValue Value { get; }

    GameEventType GameEventType { get; }
    
    void UpdateProperty(MetricValue value);
    
    IGameEventProperty Copy();
    
    bool ShouldPersist { get; }
    
    void Clear();
  }

  public enum GameEventType {
    Accumulator,
    Consecutive,
    Highest,
    Lowest,
    MostRecent
  }
}
