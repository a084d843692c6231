using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.winnerrush.Model
{
    /// <summary>
    /// What the game shows of the configuration: the positions that move a player up or down a
    /// tier, and the reward a rush starts with per tier name.
    /// </summary>
    [JsonSerialization]
    public class WinnerRushV1ClientConfModel
    {
        public int tierUpPositionLimit { get; set; }
        public int tierDownPositionLimit { get; set; }
        public Dictionary<string, object> rewardDefinitions { get; set; }
    }
}
