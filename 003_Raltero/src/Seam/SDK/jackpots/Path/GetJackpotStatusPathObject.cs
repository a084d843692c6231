/*
 * Holds the gameId that getJackpotStatus puts into its route; a null gameId stops the call before
 * sending.
 */
namespace Seam.SDK.jackpots.Path{
using UnityEngine;
using Seam.SDK.Utils.Json;

    [JsonSerialization]
    public class GetJackpotStatusPathObject
    {
        public GetJackpotStatusPathObject() {}
        
        // MARK: Properties
        public string gameId {get;set;}
        
    }
}
