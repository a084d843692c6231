/*
 * Json.NET shapes of a plot-fill spin response. MetaPlotFillSpinResultVO wraps the wins, the new
 * session state and a completion flag, and answers each IMetaSpinResultVO query by delegating to
 * newSessionState. That field must therefore be filled before any getter runs. PlotLevelState
 * turns the server's string-keyed item buckets into a map keyed by E_META_ITEM_TYPE, and
 * PlotResult holds the plot contents and token awards.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class MetaPlotFillSpinResultVO : IMetaSpinResultVO
    {
        [JsonProperty("metaGameWins")]
        public MetaPlotFillSpinResult metaGameWins;
        [JsonProperty("newGameState")]
        public MetaPlotFillSessionState newSessionState;
        [JsonProperty("metaGameCompletionTriggered")]
        public bool isMetaGameCompleted;
        [JsonProperty("totalPayout")]
        public int totalPayout;

        public Dictionary<int, int> GetCollectibles()
        {
            return this.newSessionState.GetCollectibles();
        }

        public int GetCurrentLevel()
        {
            // Goes through the session state's typed spin params to currentLevel.id.
            return this.newSessionState.GetMiniGameSpinParams<MetaPlotFillMiniGameSpinParams>().GetCurrentMetagameLevel();
        }
        public long GetTokenBalance()
        {
            return this.newSessionState.TokenBalance;
        }
        public bool IsTLCCompleted()
        {
            return this.isMetaGameCompleted;
        }
    }

    public class MetaPlotFillSpinResult
    {
        [JsonProperty("tokensEarned")]
        public int tokensEarned;
        [JsonProperty("metaGameCompletionTriggered")]
        public bool metaGameCompletionTriggered;
        [JsonProperty("clientData")]
        public MetaPlotFillSaveData saveData;
        [JsonProperty("currentLevelState")]
        public PlotLevelState currentLevelState;
        [JsonProperty("plotResult")]
        public PlotResult plotResult;
    }

    public class PlotLevelState
    {
        [JsonProperty("itemState")]
        public Dictionary<string, ItemBucketState> itemState;

        public E_META_ITEM_TYPE GetItemType(string itemName)
        {
            // Parsing ignores case; a name that matches no E_META_ITEM_TYPE member throws
            // ArgumentException.
            return (E_META_ITEM_TYPE)System.Enum.Parse(typeof(E_META_ITEM_TYPE), itemName, true);
        }
        /// <summary>
        /// Builds a fresh dictionary on every call. Two keys that differ only in case parse to the
        /// same enum value, so the second Add throws, and a null itemState throws in the foreach.
        /// </summary>
        public Dictionary<E_META_ITEM_TYPE, ItemBucketState> GetBucketState()
        {
            Dictionary<E_META_ITEM_TYPE, ItemBucketState> bucketState = new Dictionary<E_META_ITEM_TYPE, ItemBucketState>();
            foreach (var item in this.itemState)
            {
                bucketState.Add(GetItemType(item.Key), item.Value);
            }

            return bucketState;
        }
    }

    public class ItemBucketState
    {
        /// <summary>
        /// Bound to the JSON key exactly as written here; editing the key string stops
        /// itemsCollected from being filled.
        /// </summary>
        [JsonProperty("itemsColleced")]
        public int itemsCollected;
        [JsonProperty("itemsRequired")]
        public int itemsRequired;
    }

    public class PlotResult
    {
        [JsonProperty("plots")]
        public Dictionary<int, string> plotState;

        [JsonProperty("awards")]
        public Dictionary<string, int> tokenAwards;
    }
}
