/*
 * Holds the state of one progression entry: level, total, max and current are non-nullable numbers
 * that default to zero, while first and last are nullable flags and rewards lists
 * ProgressionV1AssignRewardModel entries.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Model
{
    [JsonSerialization]
    public class ProgressionV1MyProgressionValueModel
    {
        public int level { get; set; }
        public long total { get; set; }
        public string name { get; set; }
        public long max { get; set; }
        public long current { get; set; }
        public bool? first { get; set; }
        public bool? last { get; set; }
        /// <summary>
        /// Kept as text, so it must be parsed before any arithmetic.
        /// </summary>
        public string percentage { get; set; }
        public string action { get; set; }
        public List<ProgressionV1AssignRewardModel> rewards { get; set; }
    }
}
