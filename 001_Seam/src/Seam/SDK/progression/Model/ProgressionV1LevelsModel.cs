/*
 * Wraps a list of ProgressionV1LevelModel entries under a single levels property.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Model
{
    [JsonSerialization]
    public class ProgressionV1LevelsModel
    {
        public List<ProgressionV1LevelModel> levels { get; set; }
    }
}
