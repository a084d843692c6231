using Games.CalneVel;

namespace Raltero.CalneVel.Metrics
{
    /// <summary>
    /// General type of game event property used to describe the game event and the aggregation type
    /// </summary>
    public class AccumulativeGameEventProperty : BaseGameEventProperty
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccumulativeGameEventProperty"/> class.
        /// </summary>
        /// <param name="initialValue">The initial value.</param>
        public AccumulativeGameEventProperty(ulong initialValue)
            : base(GameEventType.Accumulator, new MetricValue(initialValue)) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccumulativeGameEventProperty"/> class.
        /// </summary>
        /// <param name="metricValue">The metric value.</param>
        public AccumulativeGameEventProperty(MetricValue metricValue)
            : base(GameEventType.Accumulator, metricValue) { }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// 
        /// <returns>
        /// Deep copy of this game event property
        /// </returns>
        public override IGameEventProperty Copy()
        {
            // The base constructor copies the MetricValue it is given, so the new property does
            // not share Value with this one.
            return new AccumulativeGameEventProperty(this.Value);
        }
    }
}
