/*
 * Unsigned counter that pairs a Current value with a Base snapshot. Add, Increment and Set change
 * only Current, Commit copies Current into Base, and Delta and Changed report the difference since
 * the last Commit. Operators let it be compared with and converted to ulong. Each comparison
 * against a null MetricValue returns false, so != on null returns true. Copy keeps both fields,
 * while Clear zeroes both.
 */
using System;
using Games.classic_video_poker.ScriptsOnly.Scripts.Utils;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker.Metrics
{
    public class MetricValue : IEquatable<ulong>
    {
        /// <summary>
        /// These are shared instances: calling Add, Set, Commit or Clear on them changes the value
        /// seen by every other user.
        /// </summary>
        public static readonly MetricValue Zero = new MetricValue(0);
        public static readonly MetricValue One = new MetricValue(1);
        
        public static bool operator ==(MetricValue value, ulong other)
        {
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

        /// <summary>
        /// There is no null check here: converting a null MetricValue to ulong throws
        /// NullReferenceException. The ulong? conversion below maps null to null instead.
        /// </summary>
        public static implicit operator ulong(MetricValue metricValue)
        {
            return metricValue.Current;
        }

        public static implicit operator ulong?(MetricValue metricValue)
        {
            return ReferenceEquals(metricValue, null) ? (ulong?)null : metricValue.Current;
        }

        /// <summary>
        /// Both Current and Base start at 0.
        /// </summary>
        public MetricValue()
        {
        }

        /// <summary>
        /// Base equals Current, so a new value starts with Delta 0 and Changed false.
        /// </summary>
        public MetricValue(ulong value)
        {
            Base = Current = value;
        }

        /// <summary>
        /// Used by Copy to carry over both the current value and the uncommitted base.
        /// </summary>
        private MetricValue(ulong currentValue, ulong baseValue)
        {
            Current = currentValue;
            Base = baseValue;
        }

        public ulong Base { get; protected set; }
        public virtual ulong Current { get; protected set; }
        /// <summary>
        /// Unsigned arithmetic: if Current falls below Base, for example after Set, this is
        /// reported as 0.
        /// </summary>
        public ulong Delta { get { return Current >= Base ? Current - Base : 0ul; } }
        public bool Changed { get { return ((Base == Current) == false); } }

        /// <summary>
        /// After Commit, Delta is 0 and Changed is false until Current moves again; for example,
        /// Base 10 and Current 15 become Base 15 and Current 15.
        /// </summary>
        public void Commit()
        {
            Base = Current;
        }

        public void Increment()
        {
            Current = Current + 1;
        }

        public void Add(MetricValue other)
        {
            Validation.CheckNotNull(other, "other");
            Current = Current + other.Current;
        }

        public void Add(int amount)
        {
            Validation.CheckNotNegative(amount, "amount");
            // The non-negative check makes the uint cast lossless.
            Current = Current + (uint)amount;
        }

        public void Add(long amount)
        {
            Validation.CheckNotNegative(amount, "amount");
            Current = Current + (ulong)amount;
        }

        public void Add(float amount)
        {
            Validation.CheckNotNegative(amount, "amount");
            // Math.Round on the float, widened to double, rounds halves to even, so Add(2.5f) adds
            // 2 and Add(3.5f) adds 4.
            Current = Current + (ulong)Math.Round(amount);
        }

        public void Set(int amount)
        {
            Validation.CheckNotNegative(amount, "amount");
            // Set replaces only Current, so a value below Base makes Delta 0 while Changed stays
            // true.
            Current = (uint)amount;
        }

        public void Set(long amount)
        {
            Validation.CheckNotNegative(amount, "amount");
            Current = (ulong)amount;
        }

        public void Set(float amount)
        {
            Validation.CheckNotNegative(amount, "amount");
            Current = (ulong)Math.Round(amount);
        }
        
        public virtual MetricValue Copy()
        {
            return new MetricValue(Current, Base);
        }

        public virtual void Clear()
        {
            Current = Base = 0ul;
        }

        /// <summary>
        /// Only a boxed ulong equal to Current compares equal; another MetricValue does not, even
        /// one holding the same numbers.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || obj is ulong == false)
            {
                return false;
            }

            return (this == (ulong)obj);
        }

        public override string ToString()
        {
            // For Current 15 and Base 10, this yields "15 (+5)".
            return string.Format("{0} (+{1})", Current, Delta);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public bool Equals(ulong other)
        {
            return (this == other);
        }
    }
}
