/*
 * Json.NET model of one dice board level: its id and board, awards, collectible target, item
 * buckets and tiles. The tile lookup is ordered by tile key.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta.diceBoard
{
    [Serializable]
    public class MetaDiceBoardLevelInfo
    {
        [JsonProperty("id")] public int id;

        [JsonProperty("boardId")] public int boardId;

        [JsonProperty("levelAward")] public int levelAward;

        [JsonProperty("collectiblesRequired")] public int collectiblesRequired;

        [JsonProperty("isStretchGoal")] public bool isStretchGoal;

        [JsonProperty("awardForBucket")] public int awardForBucket;

        [JsonProperty("awardForExtraItems")] public int awardForExtraItems;

        /// <summary>
        /// Keys are item type names; the level info view turns enum names back into sprite types
        /// through the model.
        /// </summary>
        [JsonProperty("itemBuckets")] public Dictionary<string, ItemBucketInfo> itemBuckets; //item key as string

        /// <summary>
        /// SortedDictionary keeps tiles ordered by their integer key regardless of JSON order.
        /// </summary>
        [JsonProperty("tiles")] public SortedDictionary<int, BoardTileInfo> tiles;

        public E_META_TILE_AWARD_TYPE GetAwardType(string type)
        {
            // Case-insensitive parse, so "token" gives TOKEN; an unknown name throws
            // ArgumentException.
            return (E_META_TILE_AWARD_TYPE)Enum.Parse(typeof(E_META_TILE_AWARD_TYPE), type, true);
        }

    }

    public class ItemBucketInfo
    {
        [JsonProperty("itemsRequired")] public int itemsRequired;
    }
}
