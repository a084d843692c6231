/*
 * Maps metric name strings to their GameEventConstantName, so a metric's GameEventType can be
 * found from a bare name or from a full path[name] id, and builds the matching IGameEventProperty.
 * A lazily created singleton fills a case-insensitive dictionary on first access by reflecting
 * over the public static constant fields of four property classes. The static
 * CreateGameEventProperty switch maps each GameEventType to its property class. The instance
 * overloads look up the type first and throw when a name is unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Games.CalneVel;
using Raltero.CalneVel.Metrics.GameEventConstants;

namespace Raltero.CalneVel.Metrics
{
  public class MetricMetadata
  {
    private Dictionary<string, GameEventConstantName> metricMetadata;
    private static MetricMetadata instance;

    /// <summary>
    /// Runs once, on first access to Instance; a name registered twice across these classes makes
    /// Dictionary.Add throw here, so Instance itself throws.
    /// </summary>
    private MetricMetadata()
    {
      AddMetadata(Metadata, typeof(GameEventGenericProperties));
      AddMetadata(Metadata, typeof(GameEventCardProperties));
      AddMetadata(Metadata, typeof(GameEventSlotProperties));
      AddMetadata(Metadata, typeof(GameEventBingoProperties));
    }

    public static MetricMetadata Instance
    {
      get
      {
        if (MetricMetadata.instance == null)
        {
          MetricMetadata.instance = new MetricMetadata();
        }

        return MetricMetadata.instance;
      }
    }

    /// <summary>
    /// Returns defaultValue for unknown names; for example, "Games/Slots[tokens_won]" is reduced to
    /// "tokens_won", which matches Tokens_Won case-insensitively and gives Accumulator.
    /// </summary>
    public GameEventType? GetGameEventType(string metricNameOrId, GameEventType? defaultValue = null)
    {
      Validation.CheckString(metricNameOrId, "metricNameOrId");
      var gameEventType = defaultValue;

      GameEventConstantName value;
      if (this.Metadata.TryGetValue(GetMetricName(metricNameOrId), out value))
      {
        gameEventType = value != null ? value.GameEventType : defaultValue;
      }

      return gameEventType;
    }

    public GameEventType? GetGameEventType(MetricId metricId, GameEventType? defaultValue = null)
    {
      Validation.CheckNotNull(metricId, "metricId");
      return this.GetGameEventType(metricId.Name, defaultValue);
    }

    public static IGameEventProperty CreateGameEventProperty(GameEventType gameEventType, ulong initialValue)
    {
      return CreateGameEventProperty(gameEventType, new MetricValue(initialValue));
    }

    public static IGameEventProperty CreateGameEventProperty(GameEventType gameEventType, MetricValue metricValue)
    {
      switch (gameEventType)
      {
        case GameEventType.Accumulator:
          return new AccumulativeGameEventProperty(metricValue);

        case GameEventType.Consecutive:
          return new ConsecutiveGameEventProperty(metricValue);

        case GameEventType.Highest:
          return new HighestGameEventProperty(metricValue);

        case GameEventType.Lowest:
          return new LowestGameEventProperty(metricValue);

        case GameEventType.MostRecent:
          return new MostRecentGameEventProperty(metricValue);
      }

      // Reached for any GameEventType value not listed above, including integers cast to the enum
      // that name no member.
      throw new ArgumentException(string.Format("Unhandled {0}: {1}", typeof(GameEventType).Name, gameEventType));
    }

    public IGameEventProperty CreateGameEventProperty(string metricName, ulong initialValue)
    {
      Validation.CheckNotNull(metricName, "metricName");
      // Called without a default, so an unregistered name yields null and reaches the exception
      // below.
      var gameEventType = this.GetGameEventType(metricName);
      if (!gameEventType.HasValue)
      {
        throw new ArgumentException(string.Format("No metadata available for {0}", metricName));
      }

      return CreateGameEventProperty(gameEventType.Value, new MetricValue(initialValue));
    }

    public IGameEventProperty CreateGameEventProperty(MetricId metricId, ulong initialValue)
    {
      Validation.CheckNotNull(metricId, "metricId");
      return this.CreateGameEventProperty(metricId.Name, initialValue);
    }

    private Dictionary<string, GameEventConstantName> Metadata
    {
      get
      {
        if (this.metricMetadata == null)
        {
          // The constructor fills this dictionary as soon as the instance is created, and its
          // comparer makes "spin" and "Spin" the same key.
          this.metricMetadata = new Dictionary<string, GameEventConstantName>(StringComparer.InvariantCultureIgnoreCase);
        }

        return this.metricMetadata;
      }
    }

    private static void AddMetadata(Dictionary<string, GameEventConstantName> metadata, Type metricConstants)
    {
      // DeclaredOnly excludes inherited fields, GetValue(null) reads static fields, and only
      // fields typed exactly GameEventConstantName are taken.
      var metricNames = metricConstants.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public)
                  .Where(
                    @field => @field.FieldType == typeof(GameEventConstantName))
                      .Select(
                        @field => @field.GetValue(null) as GameEventConstantName);

      foreach (var metricName in metricNames)
      {
        metadata.Add(metricName.Name, metricName);
      }
    }

    private static string GetMetricName(string metricName)
    {
      // A name containing '/' or '[' is treated as a full id, so text with '/' but no '[', such as
      // "a/b", makes ParseMetricName throw ArgumentException.
      if (metricName.IndexOfAny(MetricIdChars) != -1)
      {
        metricName = MetricId.ParseMetricName(metricName);
      }

      return metricName;
    }

    private static readonly char[] MetricIdChars = 
    {
      MetricPath.PathSeparator,
      '['
    };
  }
}
