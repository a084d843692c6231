/*
 * Newtonsoft.Json data shapes for a dice-board metagame payload: board tiles, per-level item
 * buckets, dice counters, the latest roll, client save data and the spin-result object that holds
 * them. JsonProperty names bind each field to its wire key, so a field can be renamed freely but
 * its attribute string must match the payload. String fields that carry enum names are parsed on
 * demand by Get methods using case-insensitive Enum.Parse, which throws for null or unknown names.
 */
using com.norvedor.videobingo.meta;
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class BoardTileInfo
    {
        [JsonProperty("tileType")]
        public string tileType;

        [JsonProperty("awardType")]
        public string awardType;

        [JsonProperty("awardCount")]
        public int awardCount;

        /// <summary>
        /// Parses tileType case-insensitively; because this method takes no arguments, a GetType()
        /// call on a BoardTileInfo-typed reference reaches it instead of object.GetType.
        /// </summary>
        public E_META_BOARD_TILE_TYPE GetType(){
            return (E_META_BOARD_TILE_TYPE)Enum.Parse(typeof(E_META_BOARD_TILE_TYPE), tileType, true);
        }
    }

    public class BoardLevelState
    {
        [JsonProperty("startPosition")]
        public int startPosition;

        [JsonProperty("itemState")]
        public Dictionary<string, ItemBucketState> itemState;

        public E_META_BOARD_TILE_TYPE GetItemType(string itemName)
        {
            return (E_META_BOARD_TILE_TYPE)Enum.Parse(typeof(E_META_BOARD_TILE_TYPE), itemName, true);
        }

        /// <summary>
        /// Rebuilds itemState with enum keys; a null itemState throws in the loop, and two keys
        /// that differ only in case parse to the same value, so Dictionary.Add throws on the
        /// second.
        /// </summary>
        public Dictionary<E_META_BOARD_TILE_TYPE, ItemBucketState> GetBucketState()
        {
            Dictionary<E_META_BOARD_TILE_TYPE, ItemBucketState> temp= new Dictionary<E_META_BOARD_TILE_TYPE, ItemBucketState>();

            foreach(KeyValuePair<string, ItemBucketState> kvp in itemState){
                temp.Add(GetItemType(kvp.Key), kvp.Value);
            }

            return temp;   
        }
    }

    public class ItemBucketState
    {
        /// <summary>
        /// Bound to the key spelled as in the attribute, which is what the payload must send.
        /// </summary>
        [JsonProperty("itemsColleced")]
        public int itemsCollected;

        [JsonProperty("itemsRequired")]
        public int itemsRequired;

        [JsonProperty("itemStatus")]
        public string itemStatus;

        public ENUM_NODE_PROGRESSION_STATUS GetStatus()
        {
            return (ENUM_NODE_PROGRESSION_STATUS)Enum.Parse(typeof(ENUM_NODE_PROGRESSION_STATUS), itemStatus, true);
        }
    }

    public class DiceState
    {
        [JsonProperty("rollCount")]
        public int rollCount;

        [JsonProperty("collectiblesRequired")]
        public int collectiblesRequired;

        [JsonProperty("collectiblesRemaining")]
        public int collectiblesRemaining;
    }

    public class DiceResult
    {
        [JsonProperty("diceNumber")]
        public int diceNumber;

        [JsonProperty("fromPosition")]
        public int fromPosition;

        [JsonProperty("toPosition")]
        public int toPosition;

        [JsonProperty("awardType")]
        public string awardType;

        /// <summary>
        /// Read from the JSON key "awards", so the field name differs from the wire name.
        /// </summary>
        [JsonProperty("awards")]
        public Dictionary<string, int> tokenAwards;

        public E_META_TILE_AWARD_TYPE GetAwardType()
        {
            return (E_META_TILE_AWARD_TYPE)Enum.Parse(typeof(E_META_TILE_AWARD_TYPE), awardType, true);
        }
    }

    public class MetaDiceBoardSaveData
    {
        [JsonProperty("levelId")]
        public int levelId;

        [JsonProperty("isTap")]
        public bool isDiceTap;

        [JsonProperty("tapsPL")]
        public int diceTapsPerLevel;

        [JsonProperty("movedPL")]
        public int positionsMovedPerLevel;

        [JsonProperty("coinsPL")]
        public int boardCoinsWonPerLevel;

        [JsonProperty("candysPL")]
        public Dictionary<string, int> candysWonPerLevel;

        /// <summary>
        /// Newtonsoft calls this constructor before filling fields, so any key missing from the
        /// payload keeps these defaults, such as levelId -1 and an empty candy dictionary.
        /// </summary>
        public MetaDiceBoardSaveData() {
            levelId = -1;
            isDiceTap = false;
            diceTapsPerLevel = 0;
            positionsMovedPerLevel = 0;
            boardCoinsWonPerLevel = 0;
            candysWonPerLevel = new Dictionary<string, int>();
        }
    }

    public class MetaDiceBoardSpinResult
    {
        [JsonProperty("tokensEarned")]
        public int tokensEarned;

        /// <summary>
        /// The spin result VO reads its completion flag from a top-level key of the same name, not
        /// from this field.
        /// </summary>
        [JsonProperty("metaGameCompletionTriggered")]
        public bool metaGameCompletionTriggered;

        [JsonProperty("clientData")]
        public MetaDiceBoardSaveData saveData;

        [JsonProperty("diceState")]
        public DiceState diceState;

        [JsonProperty("currentLevelState")]
        public BoardLevelState currentLevelState;

        [JsonProperty("diceResult")]
        public DiceResult diceResult;
    }
}
