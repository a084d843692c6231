/*
 * Jackpot definition used as the request body and the parsed response for create, update and
 * overwrite, and as the response of retrieve. Its numeric settings are nullable doubles. qualified
 * is an untyped key/value map, and lastBetPath and minimumBetKey are plain strings.
 */
namespace Seam.SDK.jackpots.Model{
using System.Collections.Generic;
using UnityEngine;
using Seam.SDK.Utils.Json;

    [JsonSerialization]
    public class JackpotModel
    {
        public JackpotModel() {}
        
        // MARK: Properties
        public string _id {get;set;}
        public string gameId {get;set;}
        public string tier {get;set;}
        public double? seed {get;set;}
        public double? feedRateDefault {get;set;}
        public string feedRateQuery {get;set;}
        public double? feedRateFrequency {get;set;}
        public string trigger {get;set;}
        public Dictionary<string, object> qualified {get;set;}
        public double? buckets {get;set;}
        public double? lockSeconds {get;set;}
        public string lastBetPath {get;set;}
        public string minimumBetKey {get;set;}
        
    }
}
