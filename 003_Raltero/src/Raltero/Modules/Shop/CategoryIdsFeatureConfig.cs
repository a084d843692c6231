/*
 * JSON shape of the store category setting: a list of category id strings.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Raltero.Modules.Shop
{
    [JsonSerialization]
    public class CategoryIdsFeatureConfig
    {
        public List<string> ids { get; set; }
    }
}
