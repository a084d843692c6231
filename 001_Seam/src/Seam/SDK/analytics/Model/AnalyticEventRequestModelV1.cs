/*
 * Event payload that postAnalyticEventHandler serializes to JSON and sends as the request body;
 * every property is a public settable one that starts at its type's default.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils;
using UnityEngine;

namespace Seam.SDK.analytics.Model
{
    [JsonSerialization]
    public class AnalyticEventRequestModelV1
    {

        public AnalyticEventRequestModelV1()
        {
        }

        public string eventGroup {get; set;}
        public string eventCode {get; set;}
        public string eventSubCode {get; set;}
        public string uuid {get; set;}

        /// <summary>
        /// DateTime is a value type, so a timestamp that is never set holds DateTime.MinValue
        /// rather than null.
        /// </summary>
        [JsonIsoDateTimeConverter]
        public DateTime timestamp {get; set;}
        public string sessionToken {get; set;}
        public string deviceId {get; set;}
        public string appVersion {get; set;}
        /// <summary>
        /// Free-form attributes of any value type; this stays null unless assigned.
        /// </summary>
        public Dictionary<String, System.Object> eventAttributes {get; set;}
    }
}
