/*
 * Describes one tier of a game's jackpot configuration, as an entry in JackpotConfigModel.tiers.
 * It holds amount, seed, feed-rate figures, trigger, two non-nullable dates marked with
 * JsonIsoDateTimeConverter, and a free-form qualified map. Its nullable numbers may carry no
 * value.
 */
namespace Seam.SDK.jackpots.Model{
using System;
using System.Collections.Generic;
using UnityEngine;
using Seam.SDK.Utils.Json;

    [JsonSerialization]
    public class JackpotConfigItemModel
    {
        public JackpotConfigItemModel() {}
        
        // MARK: Properties
        public string tier {get;set;}
        public long? amount {get;set;}

        [JsonIsoDateTimeConverter]
        public DateTime startDate {get;set;}

        [JsonIsoDateTimeConverter]
        public DateTime currentDate {get;set;}
        public long? seed {get;set;}
        public double? feedRate {get;set;}
        public double? feedRateFrequency {get;set;}
        public string trigger {get;set;}
        public Dictionary<string, object> qualified {get;set;}
        
    }
}
