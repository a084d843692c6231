using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.videobingo.Model
{
    /// <summary>
    /// Play bingo response; the result is an untyped map, so callers read keys by name.
    /// </summary>
    [JsonSerialization]
    public class PlayBingoResponseModel
    {
        public PlayBingoResponseModel()
        {
        }

        public Dictionary<string, object> result { get; set; }
    }
}
