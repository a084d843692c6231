using Games.CalneVel;

namespace Raltero.CalneVel.Metrics
{
    /// <summary>
    /// Base implementation of <see cref="IGameEventProperty"/>
    /// </summary>
    public abstract class BaseGameEventProperty : IGameEventProperty
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseGameEventProperty"/> class.
        /// </summary>
        /// <param name="gameEventType">Type of the game event.</param>
        /// <param name="metricValue">The metric value.</param>
        public BaseGameEventProperty(GameEventType gameEventType, MetricValue metricValue)
        {
            // A null MetricValue is rejected at construction, so Value is never null afterwards.
            Validation.CheckNotNull(metricValue, "metricValue");

            // The value is stored as a copy, so later changes to the caller's MetricValue do not
            // affect this property, and changes here do not affect the caller.
            this.Value = metricValue.Copy();
            this.GameEventType = gameEventType;
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <returns>
        /// Deep copy of this <see cref="IGameEventProperty" />
        /// </returns>
        public abstract IGameEventProperty Copy();

        /// <summary>
        /// Updates the property.
        /// </summary>
        /// <param name="metricValue">The metric value to add.</param>
        public virtual void UpdateProperty(MetricValue metricValue)
        {
            // The default update accumulates by adding the incoming Current value.
            this.Value.Add(metricValue);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public MetricValue Value { get; private set; }

        /// <summary>
        /// Gets the game event type.
        /// </summary>
        public GameEventType GameEventType { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance has a non-zero current value
        /// </summary>
        /// <value>
        /// <c>true</c> if [has value]; otherwise, <c>false</c>.
        /// </value>
        public virtual bool ShouldPersist
        {
            // A property whose value is zero reports that it does not need to persist.
            get { return this.Value.Current != 0; }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public virtual void Clear()
        {
            this.Value.Clear();
        }
    }
}
