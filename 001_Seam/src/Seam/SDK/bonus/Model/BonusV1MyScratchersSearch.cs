/*
 * Holds a scratcher search result: skip, limit, count and total as doubles, with the
 * BonusV1Scratcher items in data.
 */
using Seam.SDK.Utils.Json;
using System.Collections.Generic;

namespace Seam.SDK.bonus.Model
{
    [JsonSerialization]
    public class BonusV1MyScratchersSearch
    {
        public double skip { get; set; }
        public double limit { get; set; }
        public double count { get; set; }
        public double total { get; set; }
        public List<BonusV1Scratcher> data { get; set; }
    }
}
