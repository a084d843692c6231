/*
 * Json.NET model extending the meta game engine config with the dice board's levels read from the
 * "levels" key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class MetaDiceBoardGameEngine : VBMetaGameEngine
    {
        [JsonProperty("levels")]
        public List<MetaDiceBoardLevelInfo> levels;
    }
}
