/*
 * Identifies a metric as a MetricPath plus a name, written as path[name]. Equality and hashing
 * combine the path's case-insensitive comparison with an ordinal, case-sensitive comparison of the
 * name, so instances work as dictionary keys. An instance can be built from its parts or parsed
 * from text, and ParseMetricName extracts only the name, which MetricMetadata uses for lookups.
 */
using System;
using Games.CalneVel;

namespace Raltero.CalneVel.Metrics
{
  /// <summary>
  /// Represents the ID for a metric record
  /// </summary>
  public class MetricId : IEquatable<MetricId>
  {
    /// <summary>
    /// Two nulls are equal and one null is not; for example, a/B[Spin] equals A/b[Spin] but not
    /// a/b[spin].
    /// </summary>
    public static bool operator ==(MetricId a, MetricId b)
    {
      if ((object)a == null || (object)b == null)
      { 
        return ReferenceEquals(a, b);
      }

      if (a.Path != b.Path)
      {
        return false;
      }

      return a.Name == b.Name;
    }

    public static bool operator !=(MetricId a, MetricId b)
    {
      return !(a == b);
    }

    public static explicit operator string(MetricId metricId)
    {
      return metricId.ToString();
    }

    /// <summary>
    /// Takes the text between the first '[' and the next ']' and trims it, so "Games/Slots[ Spin ]"
    /// gives "Spin". Text after ']' is ignored, and "[ ]" passes the empty check and returns an
    /// empty string.
    /// </summary>
    public static string ParseMetricName(string metricId)
    {
      var openBracket = metricId.IndexOf('[');
      if (openBracket == -1)
      {
        throw new ArgumentException("Expecting '[ metricName ]'", metricId);
      }

      var closeBracket = metricId.IndexOf(']', openBracket);
      if (closeBracket == -1)
      {
        throw new ArgumentException("Expecting ']' to close metric name", metricId);
      }

      if ((closeBracket - 1) == openBracket)
      {
        throw new ArgumentException("Metric Name cannot be empty", metricId);
      }

      return metricId.Substring(openBracket + 1, closeBracket - openBracket - 1).Trim();
    }

    public MetricId(MetricPath metricPath, string metricName)
    {
      Validation.CheckNotNull(metricPath, "metricPath");
      Validation.CheckNotNull(metricName, "metricName");
      this.Path = metricPath;
      this.Name = metricName;
    }

    internal MetricId(string metricPath, string metricName)
    {
      this.Path = new MetricPath(metricPath);
      this.Name = metricName;
    }

    /// <summary>
    /// Joins prefix and path with the separator before parsing, so prefix "p" and path "a/b" give
    /// the path "p/a/b".
    /// </summary>
    internal MetricId(string prefix, string metricPath, string metricName)
    {
      Validation.CheckString(prefix, "prefix");
      this.Path = new MetricPath(string.Format("{0}/{1}", prefix, metricPath));
      this.Name = metricName;
    }

    /// <summary>
    /// Repeats ParseMetricName's checks and also keeps the trimmed text before '[' as the path, so
    /// "Games/Slots [Spin]" gives path Games/Slots and name Spin.
    /// </summary>
    public MetricId(string metricId)
    {
      Validation.CheckString(metricId, "metricId");

      var openBracket = metricId.IndexOf('[');
      if (openBracket == -1)
      {
        throw new ArgumentException("Expecting '[ metricName ]'", metricId);
      }

      var closeBracket = metricId.IndexOf(']', openBracket);
      if (closeBracket == -1)
      {
        throw new ArgumentException("Expecting ']' to close metric name", metricId);
      }

      if ((closeBracket - 1) == openBracket)
      {
        throw new ArgumentException("Metric Name cannot be empty", metricId);
      }

      this.Name = metricId.Substring(openBracket + 1, closeBracket - openBracket - 1).Trim();
      this.Path = new MetricPath(metricId.Substring(0, openBracket).Trim());
    }

    public MetricPath Path { get; private set; }

    public string Name { get; private set; }

    public string FullName
    {
      get
      {
        // Cached on first read; Path and Name are set only in constructors, so the cached text
        // stays current.
        if (this.fullName == null)
        {
          this.fullName = string.Format("{0}[{1}]", this.Path, this.Name);
        }

        return this.fullName;
      }
    }

    public bool Equals(MetricId other)
    {
      return this == other;
    }

    public override bool Equals(object obj)
    {
      return this.Equals(obj as MetricId);
    }

    /// <summary>
    /// The hash ignores case in the path and uses the case-sensitive name, matching equality.
    /// </summary>
    public override int GetHashCode()
    {
      return this.Path.GetHashCode() ^ this.Name.GetHashCode();
    }

    public override string ToString()
    {
      return this.FullName;
    }

    private string fullName;
  }
}
