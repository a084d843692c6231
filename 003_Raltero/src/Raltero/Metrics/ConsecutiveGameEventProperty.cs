namespace Raltero.Metrics
{
    /// <summary>
    /// Counts a streak: non-zero values add to the streak, and a zero value ends it.
    /// </summary>
    internal class ConsecutiveGameEventProperty : BaseGameEventProperty
    {
        #region Constructors

        /// <summary>
        /// Constructor that takes in a value appropriate for the Game Event and initialises the Game Event Type.
        /// </summary>
        public ConsecutiveGameEventProperty(MetricValue metricValue)
            : base(GameEventType.Consecutive, metricValue)
        {
        }

        #endregion

        #region Public Overridden Methods

        /// <summary>
        /// Update the Game Event property.
        /// </summary>
        public override void UpdateProperty(MetricValue property)
        {
            // If the value is 0, then the consecutive count gets reset to 0
            if (property == 0)
            {
                // A zero input ends the streak; Base is left alone, so Delta can no longer be read
                // as the change here.
                Value.Set(0);
                return;
            }

            // Adds the incoming Current to the streak. For example, 1, 1, 0, 1 leaves the value at
            // 1.
            Value.Add(property);
        }

        /// <summary>
        /// Make a copy of the Game Event Property.
        /// </summary>
        /// <returns>IGameEventProperty.</returns>
        public override IGameEventProperty Copy()
        {
            return new ConsecutiveGameEventProperty(Value);
        }

        #endregion
    }
}
