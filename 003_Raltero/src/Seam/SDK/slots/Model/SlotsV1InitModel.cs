/*
 * Init request body posted by initGame: an optional feature config key plus a free-form context
 * dictionary.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.slots.Model
{
    [JsonSerialization]
    public class SlotsV1InitModel
    {
        public SlotsV1InitModel()
        {
        }

        public string featureConfigKey { get; set; }

        public Dictionary<string, object> context { get; set; }
    }
}
