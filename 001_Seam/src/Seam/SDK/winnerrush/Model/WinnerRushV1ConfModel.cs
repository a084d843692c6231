using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.winnerrush.Model
{
    /// <summary>
    /// A competition configuration, identified by its name in the configuration paths.
    /// </summary>
    [JsonSerialization]
    public class WinnerRushV1ConfModel
    {
        public WinnerRushV1ConfModel()
        {
        }

        public string name {get; set;}
    }
}
