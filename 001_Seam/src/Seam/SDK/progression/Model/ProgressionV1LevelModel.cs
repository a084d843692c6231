/*
 * Describes one level by type, name, level number, size and reward ids, with first and last flags;
 * the value-type fields are nullable so unset stays distinct from zero or false.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Model
{
    [JsonSerialization]
    public class ProgressionV1LevelModel
    {
        public string type { get; set; }
        public string name { get; set; }
        public int? level { get; set; }
        public long? size { get; set; }
        public bool? first { get; set; }
        public bool? last { get; set; }
        public List<string> rewards { get; set; }
    }
}
