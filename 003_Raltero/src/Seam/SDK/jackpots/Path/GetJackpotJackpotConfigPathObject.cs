/*
 * Holds the gameId that getJackpotJackpotConfig puts in place of {gameId}; a null value stops the
 * call unsent.
 */
namespace Seam.SDK.jackpots.Path{
using UnityEngine;
using Seam.SDK.Utils.Json;

    [JsonSerialization]
    public class GetJackpotJackpotConfigPathObject
    {
        public GetJackpotJackpotConfigPathObject() {}
        
        // MARK: Properties
        public string gameId {get;set;}
        
    }
}
