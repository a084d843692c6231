/*
 * JSON data shapes for the hidden-object metagame: the client save data, the server spin result
 * with its wrapper VO, and the per-node engine config. Newtonsoft maps each field by its
 * JsonProperty name, which sometimes differs from the C# name (clientData becomes saveData,
 * coolDownTime becomes currentCoolDownTime). The VO meets IMetaSpinResultVO by reading
 * collectibles, current level and token balance from the new session state it carries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

#region log

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaHiddenObjectSaveData
    {
        [JsonProperty("objectsState")] public List<ObjectState> objectsState;
        [JsonProperty("levelId")] public int levelId;

        [JsonProperty("coolDownTime")] public float currentCoolDownTime;
        [JsonProperty("levelDecorativeOptions")]
        public Dictionary<int, int> options;

        /// <summary>
        /// Defaults give empty collections and a levelId of -1, so a new save object serializes
        /// without null lists.
        /// </summary>
        public MetaHiddenObjectSaveData()
        {
            objectsState = new List<ObjectState>();
            levelId = -1;
            currentCoolDownTime = 0;
            options = new Dictionary<int, int>();
        }
    }

    public class MetaHiddenObjectSpinResult
    {
        [JsonProperty("tokensEarned")] public int tokensEarned;
        /// <summary>
        /// SortedDictionary keeps the status entries ordered by their integer key.
        /// </summary>
        [JsonProperty("status")] public SortedDictionary<int, string> levelStatus;
        [JsonProperty("metaGameCompletionTriggered")] public bool metaGameCompletionTriggered;
        [JsonProperty("clientData")] public MetaHiddenObjectSaveData saveData;
    }

    public class MetaHiddenObjectSpinResultVO : IMetaSpinResultVO
    {
        [JsonProperty("metaGameWins")] public MetaHiddenObjectSpinResult metaGameWins;
        [JsonProperty("newGameState")] public MetaHiddenObjectSessionState newSessionState;
        /// <summary>
        /// Top-level completion flag, separate from metaGameWins.metaGameCompletionTriggered;
        /// IsTLCCompleted returns this one.
        /// </summary>
        [JsonProperty("metaGameCompletionTriggered")] public bool isMetaGameCompleted;
        [JsonProperty("totalPayout")] public int totalPayout;

        public Dictionary<int, int> GetCollectibles()
        {
            return newSessionState.GetCollectibles();
        }

        /// <summary>
        /// Reads the level from the hidden-object spin params inside newSessionState, so
        /// newSessionState must be present.
        /// </summary>
        public int GetCurrentLevel()
        {
            var metaGameSpinParams = newSessionState.GetMiniGameSpinParams<MetaHiddenObjectMiniGameSpinParams>();
            return metaGameSpinParams.GetCurrentMetagameLevel();
        }

        public long GetTokenBalance()
        {
            return newSessionState.TokenBalance;
        }

        public bool IsTLCCompleted()
        {
            return isMetaGameCompleted;
        }
    }

    [System.Serializable]
    public class MetaInfo
    {
        [JsonProperty("id")] public int id;
        [JsonProperty("award")] public int award;
        [JsonProperty("name")] public string name;
    }

    [System.Serializable]
    public class MetaLevelInfo : MetaInfo
    {
        [JsonProperty("collectiblesRequired")] public int collectiblesRequired;
        [JsonProperty("roomId")] public int roomId;
        /// <summary>
        /// Filled from the JSON key hiddenObjects; each entry carries only the id, award and name
        /// inherited from MetaInfo.
        /// </summary>
        [JsonProperty("hiddenObjects")] public List<MetaObjectInfo> objects;

        [JsonProperty("isStretchGoal")] public bool isStretchGoal;

        [JsonProperty("refreshTime")] public int refreshTime;

        [JsonProperty("locationName")] public string locationName;
    }

    [System.Serializable]
    public class MetaObjectInfo : MetaInfo
    {
    }

    public class MetaHiddenObjectGameEngine : VBMetaGameEngine
    {
        /// <summary>
        /// Level nodes of this engine config, each described by a MetaLevelInfo.
        /// </summary>
        [JsonProperty("nodes")] public List<MetaLevelInfo> nodes;

    }
}

#endregion
