namespace Raltero.Metrics
{
    #region Event Properties [End implementations]

    /// <summary>
    /// Is used to accumulate values like token info.
    /// </summary>
    public class AccumulativeGameEventProperty : BaseGameEventProperty
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public AccumulativeGameEventProperty(ulong initialValue)
            : base(GameEventType.Accumulator, new MetricValue(initialValue))
        {
        }

        /// <summary>
        /// Constructor that takes in a value.
        /// </summary>
        public AccumulativeGameEventProperty(MetricValue metricValue) : base(GameEventType.Accumulator, metricValue)
        {
        }

        /// <summary>
        /// Makes a copy of the Game Event.
        /// </summary>
        public override IGameEventProperty Copy()
        {
            // The base constructor copies Value, so the new property does not share state with
            // this one.
            return new AccumulativeGameEventProperty(Value);
        }
    }

    #endregion
}
