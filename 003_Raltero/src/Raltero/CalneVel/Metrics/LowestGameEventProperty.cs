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
        this.Value.Set(property.Current);
      }
    }

    public override bool ShouldPersist
    {
      get { return true; }
    }

    public override IGameEventProperty Copy()
    {
      // Passes the same MetricValue instance, so the copy shares state with the original.
      return new LowestGameEventProperty(this.Value);
    }
  }
}
