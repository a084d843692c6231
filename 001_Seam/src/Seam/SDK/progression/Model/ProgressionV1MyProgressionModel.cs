/*
 * Maps each string key to a ProgressionV1MyProgressionValueModel; MyProgressionResult,
 * OverwriteProgressionResult and UserProgressionResult all carry this type.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Model
{
    [JsonSerialization]
    public class ProgressionV1MyProgressionModel
    {
        public Dictionary<string, ProgressionV1MyProgressionValueModel> progressions { get; set; }
    }
}
