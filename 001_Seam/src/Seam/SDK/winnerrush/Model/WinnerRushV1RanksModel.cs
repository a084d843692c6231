using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.winnerrush.Model
{
    /// <summary>
    /// The asker's current rush: its ranked users, the rewards per position range, the tier and
    /// bucket it is played in, its status and dates.
    /// </summary>
    [JsonSerialization]
    public class WinnerRushV1RanksModel
    {
        public string tier { get; set; }
        public int bucket { get; set; }
        public string status { get; set; }
        /// <summary>
        /// Both dates default to DateTime.MinValue when the response omits them.
        /// </summary>
        [JsonIsoDateTimeConverter]
        public DateTime currentDate { get; set; }
        [JsonIsoDateTimeConverter]
        public DateTime endDate { get; set; }
        public List<WinnerRushV1UserRankModel> data { get; set; }
        public List<WinnerRushV1RewardDefinitionModel> rewardDefinitions { get; set; }
    }
}
