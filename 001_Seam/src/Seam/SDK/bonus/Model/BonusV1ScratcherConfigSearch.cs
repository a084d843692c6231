/*
 * Holds the data of SearchBonusScratcherConfigResult: four double counters, plus the
 * BonusV1ScratcherConfig items in data.
 */
using Seam.SDK.Utils.Json;
using System.Collections.Generic;

namespace Seam.SDK.bonus.Model
{
    [JsonSerialization]
    public class BonusV1ScratcherConfigSearch
    {
        public double skip { get; set; }
        public double limit { get; set; }
        public double count { get; set; }
        public double total { get; set; }
        public List<BonusV1ScratcherConfig> data { get; set; }
    }
}
