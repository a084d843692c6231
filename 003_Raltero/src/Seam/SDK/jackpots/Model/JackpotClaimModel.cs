/*
 * Data object for the JSON result of a jackpot claim. It holds id, game, tier and amount, two
 * dates marked with JsonIsoDateTimeConverter, and nullable approved and locked flags.
 * postJackpotClaim fills it.
 */
namespace Seam.SDK.jackpots.Model{
using System;
using UnityEngine;
using Seam.SDK.Utils.Json;

    [JsonSerialization]
    public class JackpotClaimModel
    {
        public JackpotClaimModel() {}
        
        // MARK: Properties
        public string _id {get;set;}
        public string gameId {get;set;}
        public string tier {get;set;}
        public long? amount {get;set;}

        [JsonIsoDateTimeConverter]
        public DateTime startDate {get;set;}

        [JsonIsoDateTimeConverter]
        public DateTime nextDate {get;set;}
        public bool? approved {get;set;}
        public bool? locked {get;set;}
        
    }
}
