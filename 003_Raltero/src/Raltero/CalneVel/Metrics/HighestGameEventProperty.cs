namespace Raltero.CalneVel.Metrics
{
  /// <summary>
  /// A Game Event Property that sends the Highest value of that property over all updates
  /// </summary>
  internal class HighestGameEventProperty : BaseGameEventProperty
  {
    public HighestGameEventProperty(MetricValue metricValue)
      : base(GameEventType.Highest, metricValue)
    {
    }

    /// <summary>
    /// Only a strictly higher value replaces the current one; equal values leave it unchanged.
    /// </summary>
    public override void UpdateProperty(MetricValue property)
    {
      // Update if the new value is higher
      if (property > (ulong)this.Value)
      {
        this.Value.Set((long)property.Current);
      }
    }

    public override IGameEventProperty Copy()
    {
      // The base constructor stores a copy of this MetricValue, so the copy does not share state.
      return new HighestGameEventProperty(this.Value);
    }
  }
}
