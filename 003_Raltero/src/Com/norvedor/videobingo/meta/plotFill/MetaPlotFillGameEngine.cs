/*
 * Json.NET contracts for plot-fill level config and client save data. MetaPlotFillGameEngine reads
 * the "levels" array. Each level carries its plot count, awards, collectibles required and item
 * buckets keyed by name. MetaPlotFillSaveData is the small client record sent back and forth with
 * spins.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class MetaPlotFillGameEngine : VBMetaGameEngine
    {
        [JsonProperty("levels")]
        public List<MetaPlotFillLevelInfo> levels;
    }

    [System.Serializable]
    public class MetaPlotFillLevelInfo
    {
        [JsonProperty("id")]
        public int id;
        [JsonProperty("plotCount")]
        public int plotCount;
        [JsonProperty("levelAward")]
        public int levelAward;
        [JsonProperty("collectiblesRequired")]
        public int collectiblesRequired;
        [JsonProperty("isStretchGoal")]
        public bool isStretchGoal;
        [JsonProperty("awardForBucket")]
        public int awardForBucket;
        [JsonProperty("awardForExtraItems")]
        public int awardForExtraItems;

        [JsonProperty("itemBuckets")]
        public Dictionary<string, ItemBucketInfo> itemBuckets;
    }

    public class ItemBucketInfo
    {
        [JsonProperty("itemsRequired")]
        public int itemsRequired;
    }

    public class MetaPlotFillSaveData
    {
        [JsonProperty("levelId")]
        public int levelId;

        [JsonProperty("isTap")]
        public bool isTap;

        public MetaPlotFillSaveData()
        {
            // Json.NET calls this constructor before filling fields, so a payload that lacks
            // "levelId" or "isTap" leaves -1 and false in place.
            this.levelId = -1;
            this.isTap = false;
        }
    }
}
