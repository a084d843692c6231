/*
 * Parses and validates a slash-separated metric path into trimmed parts and records whether it
 * began with the separator. On the first read of Path, the canonical text is rebuilt from the
 * parts and cached, and equality, hashing and string conversion all go through that text.
 * Comparisons with another MetricPath, and the == operator with a string, ignore case; MetricId
 * uses this type for its path half.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Games.CalneVel;

namespace Raltero.CalneVel.Metrics
{
  /// <summary>
  /// Represents a path to a metric bucket
  /// 
  /// Path ::= [ PathSeparator ] pathPart ( PathSeparator pathPart )*
  /// 
  /// pathPart ::= ( any character except '/' ']' '[' )+
  /// PathSeparator ::= '/'
  /// </summary>
  public class MetricPath : IEnumerable<string>, IEquatable<string>, IEquatable<MetricPath>
  {
    public const char PathSeparator = '/';

    private static readonly char[] InvalidPathChars = 
    {
      PathSeparator,
      '[',
      ']'
    };

    private IList<string> parts;
    private string path;

    public static bool operator ==(MetricPath a, MetricPath b)
    {
      if ((object)a == null || (object)b == null)
      {
        return ReferenceEquals(a, b);
      }

      // Case-insensitive, so "/Games/Slots" equals "/games/slots", but "a" and "/a" differ by the
      // leading separator and are unequal.
      return String.Compare(a.Path, b.Path, StringComparison.InvariantCultureIgnoreCase) == 0;
    }

    public static bool operator !=(MetricPath a, MetricPath b)
    {
      return !(a == b);
    }

    public static bool operator ==(MetricPath a, string path)
    {
      if (path == null)
      {
        return false;
      }

      return String.Compare(a.Path, path, StringComparison.InvariantCultureIgnoreCase) == 0;
    }

    public static bool operator !=(MetricPath a, string path)
    {
      return !(a == path);
    }

    public static implicit operator string(MetricPath metricPath)
    {
      return metricPath == null ? null : metricPath.Path;
    }

    public MetricPath(string metricPath)
    {
      Validation.CheckString(metricPath, "metricPath");
      var parts = metricPath.Split(new[] { PathSeparator });
      if (parts.Length == 0)
      {
        throw new ArgumentException("Invalid metric path", "metricPath");
      }

      // A leading separator leaves an empty first part, so "/a/b" splits to "", "a", "b" and is
      // absolute with parts a and b, while "a/b" is relative.
      this.IsRelative = parts[0].Length != 0;
      if (this.IsAbsolute && parts.Length == 1)
      {
        throw new ArgumentException("Metric path cannot represent root", "metricPath");
      }

      this.parts = new List<string>();
      // Absolute paths skip the empty first element, and each part is trimmed, so " a / b " is
      // stored as a and b and its Path is "a/b".
      for (int index = this.IsAbsolute ? 1 : 0; index < parts.Length; ++index)
      {
        this.parts.Add(this.ValidatePart(parts[index]));
      }
    }

    public IEnumerable<string> Parts
    {
      get { return this.parts; }
    }

    public string Path
    {
      get
      {
        if (this.path == null)
        {
          this.path = MakePath(this.parts, this.IsAbsolute);
        }

        return this.path;
      }
    }

    public bool IsRelative { get; private set; }

    public bool IsAbsolute
    {
      get { return !this.IsRelative; }
    }

    private string ValidatePart(string part)
    {
      Validation.CheckString(part, "part");
      // No separator can remain after Split, so in practice this rejects '[' and ']', which
      // MetricId treats as the name brackets when parsing path[name].
      if (part.IndexOfAny(InvalidPathChars) != -1)
      {
        throw new ArgumentException("Invalid character(s) in path part", "part");
      }

      return part.Trim();
    }

    private static string MakePath(IEnumerable<string> parts, bool isAbsolute)
    {
      var sb = new StringBuilder();

      if (isAbsolute)
      {
        sb.Append(PathSeparator);  
      }

      foreach (var part in parts)
      {
        // Adds a separator before every part except the first, and the threshold skips the leading
        // '/' of absolute paths; for example, absolute parts a and b build "/", then "/a", then
        // "/a/b".
        if (sb.Length > (isAbsolute ? 1 : 0))
        {
          sb.Append(PathSeparator);
        }

        sb.Append(part);
      }

      return sb.ToString();
    }

    public IEnumerator<string> GetEnumerator()
    {
      return this.Parts.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }

    public bool Equals(string other)
    {
      // Uses string equality, which is ordinal and case-sensitive, unlike the case-insensitive ==
      // overloads.
      return this.Path == other;
    }

    public bool Equals(MetricPath other)
    {
      return this == other;
    }

    public override bool Equals(object obj)
    {
      return this.Equals(obj as MetricPath);
    }

    public override int GetHashCode()
    {
      // The hash ignores case, matching ==, so equal paths hash alike.
      return StringComparer.InvariantCultureIgnoreCase.GetHashCode(this.Path);
    }

    public override string ToString()
    {
      return this.Path;
    }
  }
}
