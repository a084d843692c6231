/*
 * Holds the id that deleteJackpotDelete puts in place of {id}; a null id stops the call before any
 * request is made.
 */
namespace Seam.SDK.jackpots.Path{
using UnityEngine;
using Seam.SDK.Utils.Json;

    [JsonSerialization]
    public class DeleteJackpotDeletePathObject
    {
        public DeleteJackpotDeletePathObject() {}
        
        // MARK: Properties
        public string id {get;set;}
        
    }
}
