/*
 * Groups a userId and an optional unlockRewards flag with a map from string keys to
 * ProgressionV1OverwriteContributionModel entries.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Model
{
    [JsonSerialization]
    public class ProgressionV1OverwriteContributeModel
    {
        public string userId { get; set; }
        public bool? unlockRewards { get; set; }
        public Dictionary<string, ProgressionV1OverwriteContributionModel> contributions { get; set; }
    }
}
