namespace Raltero.CalneVel.Metrics
{
  /// <summary>
  /// A Game Event Property that sends the lowest value of that property over all updates
  /// </summary>
  internal class LowestGameEventProperty : BaseGameEventProperty
  {
    public LowestGameEventProperty(MetricValue metricValue)
      : base(GameEventType.Lowest, metricValue)
    {
    }

    /// <summary>
    /// Only a strictly lower value replaces the current one; the first value becomes the starting
    /// minimum.
    /// </summary>
    public override void UpdateProperty(MetricValue property)
    {
      if (property < (ulong)this.Value)
      {
        this.Value.Set((long)property.Current);
      }
    }

    public override bool ShouldPersist
    {
      get { return true; }
    }

    public override IGameEventProperty Copy()
    {
      // The base constructor stores a copy of this MetricValue, so the copy does not share state.
      return new LowestGameEventProperty(this.Value);
    }
  }
}
