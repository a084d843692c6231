/*
 * Holds per-entry values where level, amount and check are all nullable, so each can be left unset
 * independently.
 */
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Model
{
    [JsonSerialization]
    public class ProgressionV1OverwriteContributionModel
    {
        public int? level { get; set; }
        public long? amount { get; set; }
        public bool? check { get; set; }
    }
}
