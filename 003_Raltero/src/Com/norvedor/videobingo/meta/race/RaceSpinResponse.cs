/*
 * JSON data types for the race meta game, read with Newtonsoft.Json. They cover the engine config
 * with its level list, the spin result and its wrapper VO, the session state carrying the minigame
 * spin params, and the minigame root. The JsonProperty names are the JSON keys, so renaming a C#
 * field keeps its key. MetaRaceSpinResultVO gets the level, token balance and collectibles through
 * its session state and MetaRaceMiniGameSpinParams; its completion flag comes from the response
 * itself. MetaRaceMiniGameSpinParams also turns its string-keyed awards into an enum-keyed map.
 */
using System.Collections.Generic;
using com.first.common;
using com.first.common.vo;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.race
{
    public class MetaRaceGameEngine : VBMetaGameEngine
    {
        [JsonProperty("levels")] 
        public List<MetaRaceLevelInfo> levels;
    }

    [System.Serializable]
    public class MetaRaceLevelInfo
    {
        [JsonProperty("id")] public int id;

        [JsonProperty("name")] public string name;

        [JsonProperty("collectiblesRequired")] public int collectiblesRequired;

        [JsonProperty("isStretchGoal")] public bool isStretchGoal;

        [JsonProperty("levelAward")] public int levelAward;

        [JsonProperty("awardForExtraCollectible")]
        public int awardForExtraCollectible;

        [JsonProperty("coinAward")] public int coinAward;
        
        [JsonProperty("trackCol")] public int trackCol;
        
        [JsonProperty("trackRow")] public int trackRow;

        /// <summary>
        /// Newtonsoft converts the JSON object's property names into the int keys of this
        /// dictionary.
        /// </summary>
        [JsonProperty("winReward")] public Dictionary<int, RaceWinRewardInfo> winRewards;
    }

    public class RaceWinRewardInfo
    {
        [JsonProperty("winPosition")] public int winPosition;

        [JsonProperty("winAmount")] public int winAmount;
    }

    public class MetaRaceSaveData
    {
        [JsonProperty("completedNodeId")] public int completedNodeId;

        [JsonProperty("isNodeComplete")] public bool isNodeComplete;

        public MetaRaceSaveData(int nodeId, bool nodeComplete)
        {
            completedNodeId = nodeId;
            isNodeComplete = nodeComplete;
        }
    }

    public class MetaRaceSpinResult
    {
        [JsonProperty("tokensEarned")] public int tokensEarned;

        /// <summary>
        /// Sorted by int key, so iteration runs in ascending key order whatever order the JSON
        /// gives.
        /// </summary>
        [JsonProperty("status")] public SortedDictionary<int, string> levelStatus;

        [JsonProperty("metaGameCompletionTriggered")]
        public bool metaGameCompletionTriggered;

        [JsonProperty("clientData")] public MetaRaceSaveData saveData;
    }

    public class MetaRaceSpinResultVO : IMetaSpinResultVO
    {
        [JsonProperty("metaGameWins")] public MetaRaceSpinResult metaGameWins;

        [JsonProperty("newGameState")] public MetaRaceSessionState newSessionState;

        /// <summary>
        /// Same JSON key as the flag inside metaGameWins, but read from the top level of the
        /// response; IsTLCCompleted returns this copy.
        /// </summary>
        [JsonProperty("metaGameCompletionTriggered")]
        public bool isMetaGameCompleted;

        [JsonProperty("totalPayout")] public int totalPayout;

        public Dictionary<int, int> GetCollectibles()
        {
            return (newSessionState.GetCollectibles());
        }

        /// <summary>
        /// Reads currentLevel.id from the session's spin params. The constructor does not create
        /// currentLevel, so a response without it makes this throw.
        /// </summary>
        public int GetCurrentLevel()
        {
            return (newSessionState.GetMiniGameSpinParams<MetaRaceMiniGameSpinParams>().GetCurrentMetagameLevel());
        }

        public long GetTokenBalance()
        {
            return (newSessionState.TokenBalance);
        }

        public bool IsTLCCompleted()
        {
            return (isMetaGameCompleted);
        }
    }

    public class MetaRaceMiniGameSpinParams : VBMiniGameSpinParams, IMiniGameSpinParams
    {
        [JsonProperty("isComplete")] public bool currentNodeComplete;
        
        [JsonProperty("currentLevel")] public MetaRaceLevelInfo currentLevel;
        
        [JsonProperty("selectedCharId")] public string selectedCharID;
        
        [JsonProperty("winnerInfo")] public Dictionary<int, WinnerInfo> winnerInfo;
        
        [JsonProperty("trackInfo")] public Dictionary<int, TrackInfo> trackInfo;
        
        [JsonProperty("awards")] public Dictionary<string, int> tokensAwarded;
        [JsonProperty("coinInfo")] public CoinInfo coinInfo;
        
        [JsonProperty("clientData")] public MetaRaceSaveData saveData;
 
        [JsonProperty("charCollectibles")] public Dictionary<int, int> collectibles;
        
        /// <summary>
        /// Defaults kept when the JSON omits these keys: not complete, and save data with node id
        /// -1, not complete.
        /// </summary>
        public MetaRaceMiniGameSpinParams()
        {
            currentNodeComplete = false;
            saveData = new MetaRaceSaveData(-1, false);
        }

        public override int GetCurrentMetagameLevel()
        {
            return currentLevel.id;
        }

        public override void SetCurrentNodeComplete()
        {
            currentNodeComplete = true;
        }

        /// <summary>
        /// Returns null when there are no awards. Each key is parsed case-insensitively, so "token"
        /// becomes TOKEN. A key with no matching member makes Enum.Parse throw, and two keys that
        /// differ only by case make Add throw on the duplicate.
        /// </summary>
        public SortedDictionary<E_META_TOKEN_AWARD_TYPE, int> GetAwardInfo()
        {
            if (tokensAwarded == null)
            {
                return null;
            }
            
            SortedDictionary<E_META_TOKEN_AWARD_TYPE, int> data = new SortedDictionary<E_META_TOKEN_AWARD_TYPE, int>();
            foreach(KeyValuePair<string, int> kvp in tokensAwarded)
            {
                E_META_TOKEN_AWARD_TYPE result = (E_META_TOKEN_AWARD_TYPE) System.Enum.Parse(typeof(E_META_TOKEN_AWARD_TYPE), kvp.Key, true);
                data.Add(result, kvp.Value);
            } 
            return (data);
        }
    }


    public class TrackInfo
    {
        [JsonProperty("charId")] public int charId;
        
        /// <summary>
        /// These keys are all lower case (fromposition, toposition), unlike the camel-case keys
        /// used elsewhere in this file.
        /// </summary>
        [JsonProperty("fromposition")] public int fromPositionIndex;

        [JsonProperty("toposition")] public int toPositionIndex;

    }
    public class WinnerInfo
    {
        [JsonProperty("charId")] public int charId;
    }

    public class TrackPosition
    {
        [JsonProperty("row")] public int row;
        [JsonProperty("col")] public int col;
    }

    public class CoinInfo
    {
        [JsonProperty("previousPosition")] public TrackPosition prevPosition;
        [JsonProperty("nextposition")] public TrackPosition nextPosition;
    }

    public class MetaRaceSessionState : MetagameSessionState, IMesmoSessionState
    {
        /// <summary>
        /// Excluded from JSON; the miniGameState key is bound to minigameSpinParams instead.
        /// </summary>
        [JsonIgnore] public Newtonsoft.Json.Linq.JRaw miniGameState { get; set; }

        [JsonProperty("miniGameState")]
        public MetaRaceMiniGameSpinParams minigameSpinParams { get; set; }

        /// <summary>
        /// Starts with empty spin params, so GetMiniGameSpinParams returns an object unless the
        /// JSON sets it to null.
        /// </summary>
        public MetaRaceSessionState()
        {
            minigameSpinParams = new MetaRaceMiniGameSpinParams();
        }

        /// <summary>
        /// Ignores T and returns the same MetaRaceMiniGameSpinParams for any type argument.
        /// </summary>
        public override IMiniGameSpinParams GetMiniGameSpinParams<T>()
        {
            return minigameSpinParams;
        }
    }

    /// <summary>
    /// Root object for a race minigame, with default engineConfig and tokensBet values that are
    /// serialized unless changed.
    /// </summary>
    public class MetaRaceMiniGameRoot : IMiniGameRoot
    {
        [JsonProperty("state")] public MetaRaceSessionState rootObject;

        [JsonProperty("engineConfig")] public string engineConfig = "useSUMM";

        [JsonProperty("tokensBet")] public int tokensBet = 100;

        public MetaRaceMiniGameRoot()
        {
            rootObject = new MetaRaceSessionState();
        }

        public IMesmoSessionState GetMesmoSessionState()
        {
            return rootObject;
        }
    }
}
