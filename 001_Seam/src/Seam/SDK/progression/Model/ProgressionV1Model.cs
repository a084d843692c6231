/*
 * Describes a progression type by its type, description, active and allowNegative flags, and a
 * list of ProgressionV1LevelModel levels; the flags are nullable, so unset differs from false.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Model
{
    [JsonSerialization]
    public class ProgressionV1Model
    {
        public string type { get; set; }
        public string description { get; set; }
        public bool? active { get; set; }
        public bool? allowNegative { get; set; }
        public List<ProgressionV1LevelModel> levels { get; set; }
    }
}
