/*
 * Holds gameId and tier for the claim route. postJackpotClaim rejects a null in either one,
 * checking gameId first.
 */
namespace Seam.SDK.jackpots.Path{
using UnityEngine;
using Seam.SDK.Utils.Json;

    [JsonSerialization]
    public class PostJackpotClaimPathObject
    {
        public PostJackpotClaimPathObject() {}
        
        // MARK: Properties
        public string gameId {get;set;}
        public string tier {get;set;}
        
    }
}
