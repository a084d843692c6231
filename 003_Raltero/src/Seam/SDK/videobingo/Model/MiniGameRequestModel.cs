using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.videobingo.Model
{
    /// <summary>
    /// Request body for a mini-game call; the request is the mini-game's own fields by JSON name.
    /// </summary>
    [JsonSerialization]
    public class MiniGameRequestModel
    {
        public MiniGameRequestModel()
        {
        }

        public Dictionary<string, object> request { get; set; }
    }
}
