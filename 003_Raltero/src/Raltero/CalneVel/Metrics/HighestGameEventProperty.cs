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
        this.Value.Set(property.Current);
      }
    }

    public override IGameEventProperty Copy()
    {
      // Passes the same MetricValue instance, so the copy and the original share state.
      return new HighestGameEventProperty(this.Value);
    }
  }
}
