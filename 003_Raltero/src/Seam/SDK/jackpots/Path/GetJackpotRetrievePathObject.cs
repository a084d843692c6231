/*
 * Holds the id that getJackpotRetrieve puts in place of {id}; a null id stops the call before
 * sending.
 */
namespace Seam.SDK.jackpots.Path{
using UnityEngine;
using Seam.SDK.Utils.Json;

    [JsonSerialization]
    public class GetJackpotRetrievePathObject
    {
        public GetJackpotRetrievePathObject() {}
        
        // MARK: Properties
        public string id {get;set;}
        
    }
}
