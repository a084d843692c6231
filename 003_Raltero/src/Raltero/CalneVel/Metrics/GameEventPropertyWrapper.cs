/*
 * Collects metric properties for one event in a dictionary and merges repeated keys through each
 * property's UpdateProperty. Every AddProperty overload funnels into the three-argument form,
 * SendEvent is the virtual hook for emitting the collected set, and Reset clears it. The static
 * helpers fill one shared instance, send GameAction, then reset that instance in finally.
 */
using System.Collections.Generic;

namespace Raltero.CalneVel.Metrics
{
  /// <summary>
  /// Wrapper that sends GameEvents
  /// </summary>
  public class GameEventPropertyWrapper
  {
    /// <summary>
    /// GameEventConstantName does not override Equals or GetHashCode, so keys compare by reference
    /// and callers must use the shared constant fields.
    /// </summary>
    private readonly IDictionary<GameEventConstants.GameEventConstantName, IGameEventProperty> properties;

    // For sending actions
    private static readonly GameEventPropertyWrapper reusedActionEvent = new GameEventPropertyWrapper();

    public IDictionary<GameEventConstants.GameEventConstantName, IGameEventProperty> Properties
    {
      get { return this.properties; }
    }

    public GameEventPropertyWrapper()
    {
      this.properties = new Dictionary<GameEventConstants.GameEventConstantName, IGameEventProperty>();
    }

    /// <summary> Overrideable path location of the where to save the metrics </summary>
    public string MetricPath { get; set; }

    public void AddProperty(GameEventConstants.GameEventConstantName propertyName, int value)
    {
      // In the default unchecked context a negative int wraps to a large ulong rather than
      // throwing.
      this.AddProperty(propertyName, (ulong)value);
    }

    public void AddProperty(GameEventConstants.GameEventConstantName propertyName, ulong value)
    {
      this.AddProperty(propertyName, value, null);
    }

    public void AddProperty(GameEventConstants.GameEventConstantName propertyName, ulong value, GameEventType? propertyType)
    {
      // An existing entry keeps its original type, so propertyType is ignored here and the new
      // value is merged by that type's UpdateProperty.
      if (this.properties.ContainsKey(propertyName))
      {
        this.properties[propertyName].UpdateProperty(new MetricValue(value));
      }
      else
      {
        // An explicit propertyType overrides the constant's own type, but only for the call that
        // creates the entry.
        GameEventType type = propertyType ?? propertyName.GameEventType;
        IGameEventProperty newProperty = MetricMetadata.CreateGameEventProperty(type, value);
        this.properties.Add(propertyName, newProperty);
      }
    }

    public virtual void SendEvent(GameEventConstants.GameEventConstantName eventName)
    {
    }

    public void Reset()
    {
      this.properties.Clear();
    }

    public static void SendProperties(IEnumerable<KeyValuePair<GameEventConstants.GameEventConstantName, ulong>> properties)
    {
      // Repeated keys in one call are merged rather than sent twice, and Reset in finally runs
      // even if AddProperty or SendEvent throws, so the shared instance starts empty for the next
      // call.
      try
      {
        foreach (var property in properties)
        {
          reusedActionEvent.AddProperty(property.Key, property.Value);
        }

        reusedActionEvent.SendEvent(GameEventConstants.GameEventNames.GameAction);
      }
      finally
      {
        reusedActionEvent.Reset();
      }
    }

    public static void SendProperty(GameEventConstants.GameEventConstantName property, ulong value)
    {
      try
      {
        reusedActionEvent.AddProperty(property, value);
        reusedActionEvent.SendEvent(GameEventConstants.GameEventNames.GameAction);
      }
      finally
      {
        reusedActionEvent.Reset();
      }
    }
  }
}
