namespace Raltero.Metrics
{
    /// <summary>
    /// Keeps the largest value seen so far; comparisons use Current on both sides.
    /// </summary>
    internal class HighestGameEventProperty : BaseGameEventProperty
    {
        #region Constructors

        /// <summary>
        /// Constructor that takes in a value appropriate for the Game Event and initialises the Game Event Type.
        /// </summary>
        public HighestGameEventProperty(MetricValue metricValue)
            : base(GameEventType.Highest, metricValue)
        {
        }

        #endregion

        #region Public Overridden Methods

        /// <summary>
        /// Update the Game Event property.
        /// </summary>
        public override void UpdateProperty(MetricValue property)
        {
            // Value converts to its Current, so this compares the two Current values. An equal
            // value makes no change.
            if (property > Value)
            {
                // Only Current is replaced; Base stays, so Delta measures the rise since the last
                // Commit.
                Value.Set((long)property.Current);
            }
        }

        /// <summary>
        /// Make a copy of the Game Event Property.
        /// </summary>
        /// <returns>IGameEventProperty.</returns>
        public override IGameEventProperty Copy()
        {
            return new HighestGameEventProperty(Value);
        }

        #endregion
    }
}
