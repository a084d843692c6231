namespace Raltero.Metrics
{
    /// <summary>
    /// A base class for Game Event Properties that allows us to update them in a uniformly what.
    /// They are updated when a particular Game Event is logged.
    /// </summary>
    public abstract class BaseGameEventProperty : IGameEventProperty
    {
        #region Public Properties

        /// <summary>
        /// Keeps the current value.
        /// </summary>
        public MetricValue Value { get; private set; }

        /// <summary>
        /// The current Game Event Type.
        /// </summary>
        public GameEventType GameEventType { get; private set; }

        /// <summary>
        /// States whether the Game Event should be persisted or not.
        /// </summary>
        public virtual bool ShouldPersist => Value.Current != 0;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor that takes in the Game Event Type.
        /// </summary>
        public BaseGameEventProperty(GameEventType gameEventType, MetricValue metricValue)
        {
            // The value is copied, so later changes do not affect the caller's instance. Copy() in
            // the subclasses relies on this.
            Com.Casino.Games.OVP.Validation.CheckNotNull(metricValue, nameof(metricValue));
            Value = metricValue.Copy();
            GameEventType = gameEventType;
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Makes a copy of the Game Event Property.
        /// </summary>
        public abstract IGameEventProperty Copy();

        #endregion

        #region Public Methods

        /// <summary>
        /// Default behaviour accumulates: the incoming Current is added, so Base is left alone and
        /// Delta grows.
        /// </summary>
        public virtual void UpdateProperty(MetricValue metricValue)
        {
            Value.Add(metricValue);
        }

        public virtual void Clear()
        {
            // Clearing zeroes both Current and Base, so ShouldPersist becomes false for the
            // default rule.
            Value.Clear();
        }

        #endregion
    }
}
