/*
 * Analytics signal payload: an event class, type and verb, each wrapped from a string, plus a
 * string-keyed data dictionary filled through AddEventData.
 */
using System.Collections.Generic;
using com.norvedor.videobingo;

namespace com.norvedor.videobingo
{
  public class VbAnalyticDataVO : VBSignalVO
  {
    private AnalyticEventClass _eventClass;
    private AnalyticEventType _eventType;
    private AnalyticEventVerb _eventVerb;

    private Dictionary<string, object> _eventData;

    /// <summary>
    /// This form leaves eventClass null, so readers of eventClass must handle null.
    /// </summary>
    public VbAnalyticDataVO(string evtType, string evtVerb)
    {
      this._eventClass = null;
      this._eventType = new AnalyticEventType(evtType);
      this._eventVerb = new AnalyticEventVerb(evtVerb);
      // Each instance starts with its own empty dictionary, so AddEventData never meets null.
      this._eventData = new Dictionary<string, object>();
    }

    public VbAnalyticDataVO(string evtClass, string evtType, string evtVerb)
    {
      this._eventClass = new AnalyticEventClass(evtClass);
      this._eventType = new AnalyticEventType(evtType);
      this._eventVerb = new AnalyticEventVerb(evtVerb);
      this._eventData = new Dictionary<string, object>();
    }

    public AnalyticEventClass eventClass
    {
      get { return this._eventClass; }
    }

    public AnalyticEventType eventType
    {
      get { return this._eventType; }
    }

    public AnalyticEventVerb eventVerb
    {
      get { return this._eventVerb; }
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so callers can change it directly.
    /// </summary>
    public Dictionary<string, object> eventData
    {
      get { return this._eventData; }
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated or null key, so each key can be added only once.
    /// </summary>
    public void AddEventData(string key, object obj)
    {
      this._eventData.Add(key, obj);
    }
  }

}
