/*
 * Carries one map of contributions from string keys to untyped object values.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Model
{
    [JsonSerialization]
    public class ProgressionV1ContributeModel
    {
        public Dictionary<string, object> contributions { get; set; }
    }
}
