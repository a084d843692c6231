using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.videobingo.Model
{
    /// <summary>
    /// Power-up response; the result is an untyped map, so callers read keys by name.
    /// </summary>
    [JsonSerialization]
    public class PowerUpResponseModel
    {
        public PowerUpResponseModel()
        {
        }

        public Dictionary<string, object> result { get; set; }
    }
}
