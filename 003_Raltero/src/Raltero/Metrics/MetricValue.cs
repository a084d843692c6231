using System;

namespace Raltero.Metrics
{
    /// <summary>
    /// A class capturing current and base values (e.g. to properly measure deltas).
    /// </summary>
    public class MetricValue : IEquatable<ulong>
    {
        /// <summary>
        /// A convenience property, representing a zero value for metrics.
        /// </summary>
        public static readonly MetricValue Zero = new MetricValue(0L);

        /// <summary>
        /// A convenience property, representing a one value for metrics.
        /// </summary>
        public static readonly MetricValue One = new MetricValue(1L);

        #region Operators

        /// <summary>
        /// Checks if two values are equal.
        /// </summary>
        public static bool operator ==(MetricValue value, ulong other)
        {
            // A null value compares as false for ==, <, <=, > and >=, so != returns true for null.
            if ((object)value == null)
            {
                return false;
            }

            return value.Current == other;
        }

        /// <summary>
        /// Checks if two values are NOT equal.
        /// </summary>
        public static bool operator !=(MetricValue value, ulong other)
        {
            return !(value == other);
        }

        /// <summary>
        /// Checks if a value is greater than or equal to to another.
        /// </summary>
        public static bool operator >=(MetricValue value, ulong other)
        {
            if ((object)value == null)
            {
                return false;
            }

            return value.Current >= other;
        }

        /// <summary>
        /// Checks if a value is less than or equal to to another.
        /// </summary>
        public static bool operator <=(MetricValue value, ulong other)
        {
            if ((object)value == null)
            {
                return false;
            }

            return value.Current <= other;
        }

        /// <summary>
        /// Checks if a value is greater than to another.
        /// </summary>
        public static bool operator >(MetricValue value, ulong other)
        {
            if ((object)value == null)
            {
                return false;
            }

            return value.Current > other;
        }

        /// <summary>
        /// Checks if a value is less than to another.
        /// </summary>
        public static bool operator <(MetricValue value, ulong other)
        {
            if ((object)value == null)
            {
                return false;
            }

            return value.Current < other;
        }

        /// <summary>
        /// Helper implicit that allows us to cast directly to unsigned long.
        /// </summary>
        public static implicit operator ulong(MetricValue metricValue)
        {
            // There is no null check here, so converting a null MetricValue to ulong throws.
            return metricValue.Current;
        }

        /// <summary>
        /// Helper implicit that allows us to cast directly to unsigned long?.
        /// </summary>
        public static implicit operator ulong?(MetricValue metricValue)
        {
            MetricValue other = metricValue;
            // The nullable conversion maps null to a null ulong? instead of throwing.
            return (object)other != null ? other.Current : (ulong?)null;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Basic constructor.
        /// </summary>
        public MetricValue()
        {
        }

        /// <summary>
        /// Initialises the MetricValue with a single value.
        /// </summary>
        public MetricValue(ulong value)
        {
            // Base and Current start equal, so Delta is 0 and Changed is false until the value is
            // modified.
            Base = Current = value;
        }

        /// <summary>
        /// Initialises the MetricValue with current and base values.
        /// </summary>
        MetricValue(ulong currentValue, ulong baseValue)
        {
            Current = currentValue;
            Base = baseValue;
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// The base value.
        /// </summary>
        public ulong Base { get; protected set; }

        /// <summary>
        /// The current value.
        /// </summary>
        public virtual ulong Current { get; protected set; }

        /// <summary>
        /// The difference between the base and current values, or 0 when current is below base.
        /// </summary>
        public ulong Delta => Current >= Base ? Current - Base : 0UL;

        /// <summary>
        /// States whether the value has changed (e.g. were we adding zero to the current?).
        /// </summary>
        public bool Changed => (Base != Current);
        #endregion

        #region Public methods

        /// <summary>
        /// Committing the current value as the new base.
        /// </summary>
        public void Commit()
        {
            // After Commit, Delta is 0 and Changed is false until Current moves again.
            Base = Current;
        }

        /// <summary>
        /// Increment the value by one.
        /// </summary>
        public void Increment()
        {
            Current += 1;
        }

        /// <summary>
        /// Add another metric value.
        /// </summary>
        public void Add(MetricValue other)
        {
            Com.Casino.Games.OVP.Validation.CheckNotNull(other, nameof(other));
            Current += other.Current;
        }

        /// <summary>
        /// Add an integer amount.
        /// </summary>
        public void Add(int amount)
        {
            Com.Casino.Games.OVP.Validation.CheckNotNegative(amount, nameof(amount));
            // Negative amounts are rejected before the cast, which would otherwise wrap them to
            // huge unsigned values.
            Current += (uint)amount;
        }

        /// <summary>
        /// Add a long amount.
        /// </summary>
        public void Add(long amount)
        {
            Com.Casino.Games.OVP.Validation.CheckNotNegative(amount, nameof(amount));
            Current += (ulong)amount;
        }

        /// <summary>
        /// Add a float amount.
        /// </summary>
        public void Add(float amount)
        {
            Com.Casino.Games.OVP.Validation.CheckNotNegative(amount, nameof(amount));
            // Math.Round uses banker's rounding, so 2.5 adds 2 and 3.5 adds 4.
            Current += (ulong)Math.Round(amount);
        }

        /// <summary>
        /// Set an int amount.
        /// </summary>
        public void Set(int amount)
        {
            Com.Casino.Games.OVP.Validation.CheckNotNegative(amount, nameof(amount));
            Current = (uint)amount;
        }

        /// <summary>
        /// Set a long amount.
        /// </summary>
        public void Set(long amount)
        {
            Com.Casino.Games.OVP.Validation.CheckNotNegative(amount, nameof(amount));
            Current = (ulong)amount;
        }

        /// <summary>
        /// Set a float amount.
        /// </summary>
        public void Set(float amount)
        {
            Com.Casino.Games.OVP.Validation.CheckNotNegative(amount, nameof(amount));
            // Rounds like Add(float): 2.5 sets 2 and 3.5 sets 4.
            Current = (ulong)Math.Round(amount);
        }

        /// <summary>
        /// Makes a copy of the metric value.
        /// </summary>
        public virtual MetricValue Copy()
        {
            // The copy keeps both Current and Base, so the copy's Delta matches the original's.
            return new MetricValue(Current, Base);
        }

        /// <summary>
        /// Clears the metric value.
        /// </summary>
        public virtual void Clear()
        {
            // Resets both Base and Current to 0, leaving Delta at 0.
            Current = (ulong)(Base = 0L);
        }
        #endregion

        #region Overridden Value Methods

        public override bool Equals(Object obj)
        {
            // Only a boxed ulong can match, and it is compared against Current; another
            // MetricValue is never equal here.
            return obj != null && obj is ulong && this == (ulong)obj;
        }

        public override string ToString()
        {
            // Formats as the current value followed by the change since Base. For example, Current
            // 15 with Base 10 prints "15 (+5)".
            return $"{Current} (+{Delta})";
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region IEquatable implementation

        /// <summary>
        /// Convenience for IEquatable test, that simply defines if this equals the other object.
        /// </summary>
        public bool Equals(ulong other)
        {
            // Compares Current with other; Base is ignored.
            return this == other;
        }

        #endregion
    }
}
