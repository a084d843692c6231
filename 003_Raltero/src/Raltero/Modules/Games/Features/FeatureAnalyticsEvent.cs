/*
 * Describes one feature analytics event as a class, type and verb plus a data dictionary.
 * Constructors copy the supplied data into a dictionary the event owns, and AddData keeps the
 * first value given for each key. Name and FullName join the parts with slashes. Serialize wraps
 * the parts and the data under the keys class, type, verb and data.
 */
using System.Collections;
using System.Collections.Generic;

using System.Text;

using UnityEngine;

namespace Raltero.Modules.Games.Features
{
	public class FeatureAnalyticsEvent
	{

		public string EventClass { get { return eventClass; } }
		public string EventType { get { return eventType; } }
		public string EventVerb { get { return eventVerb; } }
		public IDictionary<string, object> EventData { get { return eventData; } }

		public FeatureAnalyticsEvent(string eventClass, string eventType, string eventVerb, IDictionary<string, object> eventData)
		{
			// Created before AddData runs; entries are copied in, so later changes to the caller's
			// dictionary do not reach this event.
			this.eventData = new Dictionary<string, object>();

			this.eventClass = eventClass;
			this.eventType = eventType;
			this.eventVerb = eventVerb;
			if (eventData != null)
			{
				AddData(eventData);
			}
		}

		public FeatureAnalyticsEvent(string eventClass, string eventType, string eventVerb) :
			this(eventClass, eventType, eventVerb, null)
		{
		}

		/// <summary>
		/// When no verb is given, the verb is "Open".
		/// </summary>
		public FeatureAnalyticsEvent(string eventClass, string eventType) :
			this(eventClass, eventType, "Open", null)
		{
		}

		public string Name
		{
			get { return string.Format("{0}/{1}", eventClass, eventType); }
		}

		public string FullName
		{
			// For class "Shop", type "Offer" and verb "Open", Name is "Shop/Offer" and FullName is
			// "Shop/Offer/Open".
			get { return string.Format("{0}/{1}/{2}", eventClass, eventType, eventVerb); }
		}

		public void AddData (string key, object value)
		{
			// First value wins: a repeated key is silently ignored, neither overwritten nor thrown
			// on.
			if (eventData.ContainsKey (key))
			{
				return;
			}

			eventData.Add (key, value);
		}

		public void AddData(IEnumerable<KeyValuePair<string, object>> eventData)
		{
			foreach (KeyValuePair<string, object> entry in eventData)
			{
				AddData(entry.Key, entry.Value);
			}
		}

		public IDictionary<string, object> Serialize()
		{
			IDictionary<string, object> result = new Dictionary<string, object>();
			result["class"] = eventClass;
			result["type"] = eventType;
			result["verb"] = eventVerb;
			// The event's own dictionary goes in, not a copy, so data added after Serialize shows
			// up in the returned result.
			result["data"] = eventData;

			return result;
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("Analytic[{0}]: {1}", this.FullName, JsonUtility.ToJson(eventData));

			return builder.ToString();
		}

		IDictionary<string, object> eventData;
		string eventClass;
		string eventType;
		string eventVerb;
	}
}
