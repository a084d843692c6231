/*
 * Jackpot configuration for one game, which getJackpotJackpotConfig deserializes from a successful
 * response. The tiers list holds JackpotConfigItemModel entries.
 */
namespace Seam.SDK.jackpots.Model{
using System.Collections.Generic;
using UnityEngine;
using Seam.SDK.Utils.Json;

    [JsonSerialization]
    public class JackpotConfigModel
    {
        public JackpotConfigModel() {}
        
        // MARK: Properties
        public string _id {get;set;}
        public string gameId {get;set;}
        public List<JackpotConfigItemModel> tiers {get;set;}
        
    }
}
