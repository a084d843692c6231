/*
 * Holds one analytics event: three string-wrapper tags (class, type, verb) plus a string-keyed
 * data dictionary that the first constructor creates empty. Data goes in three ways: through the
 * indexer, through AddData(key, val), or by merging another dictionary. The two single-key paths
 * use Dictionary.Add, so a repeated key throws. The merge overwrites keys that already exist.
 */
using System.Collections.Generic;


namespace com.norvedor.videobingo
{
    public class AnalyticEvent
    {
        public AnalyticEventClass EventClass { get; private set; }
        public AnalyticEventType EventType { get; private set; }
        public AnalyticEventVerb EventVerb { get; private set; }
        public Dictionary<string, object> EventData { get; private set; }
        
        public object this[string key]
        {
            get { return EventData[key]; }
            // A null or empty key is ignored without any error. Any other key goes through Add, so
            // assigning a key that already exists throws instead of replacing the value. The
            // getter throws if the key is absent.
            set
            {
                if (!string.IsNullOrEmpty(key))
                {
                    EventData.Add(key, value);
                }
            }
        }

        public AnalyticEvent(AnalyticEventClass eventClass, AnalyticEventType eventType, AnalyticEventVerb eventVerb)
        {
            EventClass = eventClass;
            EventType = eventType;
            EventVerb = eventVerb;
            EventData = new Dictionary<string, object>();
        }

        /// <summary>
        /// Create a new AnalyticsEvent with predefined data.
        /// </summary>
        public AnalyticEvent(AnalyticEventClass gameId, AnalyticEventType eventType, AnalyticEventVerb verb, Dictionary<string, object> eventData) : this(gameId, eventType, verb)
        {
            // Constructor chaining runs the three-argument constructor first, so EventData already
            // exists before the merge.
            AddData(eventData);
        }

        public void AddData(string key, object val)
        {
            EventData.Add(key, val);
        }
        public void AddData(Dictionary<string,object> eventData)
        {
            // A null dictionary adds nothing. For example, merging {"a":2,"b":3} into {"a":1}
            // gives {"a":2,"b":3}.
            if(eventData != null)
            foreach (KeyValuePair<string, object> kvp in eventData)
            {
                if (EventData.ContainsKey(kvp.Key))
                {
                    EventData[kvp.Key] = kvp.Value;

                }
                else
                {
                    EventData.Add(kvp.Key, kvp.Value);

                }
            }
        }
    }

}
