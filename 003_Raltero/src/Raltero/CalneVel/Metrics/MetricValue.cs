/*
 * Holds an unsigned metric count as a Current value plus a Base snapshot, and Delta and Changed
 * report movement since the last Commit, which copies Current into Base. Add, Set and Increment
 * move only Current, and signed inputs go through CheckNotNegative first. The comparison operators
 * against ulong give false in every direction for a null MetricValue, and Equals matches boxed
 * ulong values only.
 */
using System;
using Games.CalneVel;

namespace Raltero.CalneVel.Metrics
{
  /// <summary>
  /// Represents a metric value
  /// </summary>
  public class MetricValue : IEquatable<ulong>
  {
    public static readonly MetricValue Zero = new MetricValue(0UL);

    public static readonly MetricValue One = new MetricValue(1UL);

    public static bool operator ==(MetricValue value, ulong other)
    {
      // Every operator here returns false for a null value, so for null both value < x and value
      // >= x are false.
      if (value == null)
      {
        return false;
      }

      return value.Current == other;
    }

    public static bool operator !=(MetricValue value, ulong other)
    {
      return !(value == other);
    }

    public static bool operator >=(MetricValue value, ulong other)
    {
      if (value == null)
      {
        return false;
      }

      return value.Current >= other;
    }

    public static bool operator <=(MetricValue value, ulong other)
    {
      if (value == null)
      {
        return false;
      }

      return value.Current <= other;
    }

    public static bool operator >(MetricValue value, ulong other)
    {
      if (value == null)
      {
        return false;
      }

      return value.Current > other;
    }

    public static bool operator <(MetricValue value, ulong other)
    {
      if (value == null)
      {
        return false;
      }

      return value.Current < other;
    }

    public static implicit operator ulong(MetricValue metricValue)
    {
      // This is potential useful, but this can lead to issues in comparisons to null
      return metricValue.Current;
    }

    public static implicit operator ulong? (MetricValue metricValue)
    {
      return metricValue != null ? metricValue.Current : (ulong?)null;
    }

    public MetricValue()
    {
    }

    public MetricValue(ulong value)
    {
      // Base starts equal to Current, so a new value reports Delta 0 and Changed false until it is
      // modified.
      this.Base = this.Current = value;
    }

    private MetricValue(ulong currentValue, ulong baseValue)
    {
      this.Current = currentValue;
      this.Base = baseValue;
    }

    public ulong Base { get; protected set; }

    public virtual ulong Current { get; protected set; }

    public ulong Delta
    {
      // This is unsigned arithmetic, so if Current falls below Base (for example after Set to a
      // smaller value) the result is reported as 0.
      get { return this.Current >= this.Base ? this.Current - this.Base : 0UL; }
    }

    public bool Changed
    {
      get { return this.Base != this.Current; }
    }

    /// <summary>
    /// Example: with Base 10 and Current 15, Delta is 5 and ToString gives "15 (+5)"; after Commit
    /// both are 15 and Delta is 0.
    /// </summary>
    public void Commit()
    {
      this.Base = this.Current;
    }

    public void Increment()
    {
      this.Current++;
    }

    public void Add(MetricValue other)
    {
      Validation.CheckNotNull(other, "other");
      this.Current += other.Current;
    }

    public void Add(int amount)
    {
      Validation.CheckNotNegative(amount, "amount");
      // The non-negative check runs first, so the uint cast leaves the value unchanged.
      this.Current += (uint)amount;
    }

    public void Add(long amount)
    {
      Validation.CheckNotNegative(amount, "amount");
      this.Current += (ulong)amount;
    }

    public void Add(float amount)
    {
      Validation.CheckNotNegative(amount, "amount");
      // Math.Round uses banker's rounding by default, so 2.5 adds 2 and 3.5 adds 4.
      this.Current += (ulong)Math.Round(amount);
    }

    public void Set(int amount)
    {
      Validation.CheckNotNegative(amount, "amount");
      this.Current = (uint)amount;
    }

    public void Set(long amount)
    {
      Validation.CheckNotNegative(amount, "amount");
      this.Current = (ulong)amount;
    }

    public void Set(float amount)
    {
      Validation.CheckNotNegative(amount, "amount");
      this.Current = (ulong)Math.Round(amount);
    }

    /// <summary>
    /// Keeps both Current and Base, so the copy reports the same Delta as the original.
    /// </summary>
    public virtual MetricValue Copy()
    {
      return new MetricValue(this.Current, this.Base);
    }

    public virtual void Clear()
    {
      this.Base = this.Current = 0;
    }

    public override bool Equals(object obj)
    {
      // Only a boxed ulong equal to Current counts as equal; another MetricValue is not equal,
      // even with the same value.
      return obj != null
        && obj is ulong
        && this == (ulong)obj;
    }

    public override string ToString()
    {
      return string.Format("{0} (+{1})", this.Current, this.Delta);
    }

    public override int GetHashCode()
    {
      // Uses the object identity hash, not a hash derived from Current.
      return base.GetHashCode();
    }

    public bool Equals(ulong other)
    {
      return this == other;
    }
  }
}
