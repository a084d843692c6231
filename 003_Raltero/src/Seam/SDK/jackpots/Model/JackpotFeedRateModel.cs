/*
 * Request body for postJackpotFeedRate, serialized to JSON and posted. It names a game and tier
 * and carries a nullable amount.
 */
namespace Seam.SDK.jackpots.Model{
using UnityEngine;
using Seam.SDK.Utils.Json;

    [JsonSerialization]
    public class JackpotFeedRateModel
    {
        public JackpotFeedRateModel() {}
        
        // MARK: Properties
        public string _id {get;set;}
        public string gameId {get;set;}
        public string tier {get;set;}
        public long? amount {get;set;}
        
    }
}
