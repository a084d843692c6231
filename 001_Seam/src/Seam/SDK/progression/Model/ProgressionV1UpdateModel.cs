/*
 * Carries the editable fields of a progression type (active, allowNegative and description), with
 * nullable flags so unset differs from false.
 */
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Model
{
    [JsonSerialization]
    public class ProgressionV1UpdateModel
    {
        public bool? active { get; set; }
        public bool? allowNegative { get; set; }
        public string description { get; set; }
    }
}
