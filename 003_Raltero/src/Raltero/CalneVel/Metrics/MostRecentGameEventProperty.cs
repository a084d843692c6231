namespace Raltero.CalneVel.Metrics
{
  /// <summary>
  /// Homograph of a game event property. Denotes a GameEventProperty that always records the
  /// most recent value it gets that sends.
  /// </summary>
  internal class MostRecentGameEventProperty : BaseGameEventProperty
  {
    public MostRecentGameEventProperty(MetricValue metricValue)
      : base(GameEventType.MostRecent, metricValue)
    {
    }

    public override void UpdateProperty(MetricValue property)
    {
      // Every update overwrites the value, whether it is higher or lower.
      this.Value.Set((long)property.Current);
    }

    public override bool ShouldPersist
    {
      // Not kept between sessions, since only the latest reading matters.
      get { return false; }
    }

    public override IGameEventProperty Copy()
    {
      // The base constructor stores a copy of this MetricValue, so the copy does not share state.
      return new MostRecentGameEventProperty(this.Value);
    }
  }
}
