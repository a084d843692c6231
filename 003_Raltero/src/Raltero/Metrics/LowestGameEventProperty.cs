namespace Raltero.Metrics
{
    /// <summary>
    /// Keeps the smallest value seen; only a strictly smaller Current replaces the stored one.
    /// </summary>
    internal class LowestGameEventProperty : BaseGameEventProperty
    {
        #region Public Overridden Properties

        /// <summary>
        /// Denote that a Lowest Game Event Property should always be saved because it's started off in an 'unset' state.
        /// </summary>
        public override bool ShouldPersist => true;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor that takes in a value appropriate for the Game Event and initialises the Game Event Type.
        /// </summary>
        public LowestGameEventProperty(MetricValue metricValue)
            : base(GameEventType.Lowest, metricValue)
        {
        }

        #endregion

        #region Public Overridden Methods

        /// <summary>
        /// Update the Game Event property.
        /// </summary>
        public override void UpdateProperty(MetricValue property)
        {
            // Both sides are compared by Current. When the stored value is 0, no input is smaller,
            // so it stays 0.
            if (property < Value)
            {
                // Only Current changes; Base is kept for Delta.
                Value.Set((long)property.Current);
            }
        }

        /// <summary>
        /// Make a copy of the Game Event Property.
        /// </summary>
        /// <returns>IGameEventProperty.</returns>
        public override IGameEventProperty Copy()
        {
            return new LowestGameEventProperty(Value);
        }

        #endregion
    }
}
