namespace Raltero.Metrics
{
    /// <summary>
    /// Holds the latest reported value, overwriting any previous one regardless of size.
    /// </summary>
    internal class MostRecentGameEventProperty : BaseGameEventProperty
    {
        #region Public Overridden Properties

        /// <summary>
        /// Most recent game events should be ignored for persistence because they should be replaced when the app is resumed.
        /// </summary>
        public override bool ShouldPersist => false;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor that takes in a value appropriate for the Game Event and initialises the Game Event Type.
        /// </summary>
        public MostRecentGameEventProperty(MetricValue metricValue)
            : base(GameEventType.MostRecent, metricValue)
        {
        }

        #endregion

        #region Public Overridden Methods

        /// <summary>
        /// Update the Game Event property.
        /// </summary>
        public override void UpdateProperty(MetricValue property)
        {
            // Overwrites unconditionally, so the value can go down below Base.
            Value.Set((long)property.Current);
        }

        /// <summary>
        /// Make a copy of the Game Event Property.
        /// </summary>
        /// <returns>IGameEventProperty.</returns>
        public override IGameEventProperty Copy()
        {
            return new MostRecentGameEventProperty(Value);
        }

        #endregion
    }
}
