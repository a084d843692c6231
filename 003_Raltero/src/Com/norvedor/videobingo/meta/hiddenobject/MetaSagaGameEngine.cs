/*
 * JSON data contracts for the saga meta game, read by Newtonsoft.Json under the property names
 * given in the attributes. MetaSagaGameEngine holds the configured nodes, each with an award, a
 * collectible requirement, a stretch-goal flag and sub-nodes. A spin result VO wraps the wins and
 * the new session state, and its helpers read collectibles, token balance and the current level
 * from that state. The session state's miniGameState key fills MetaSagaMiniGameSpinParams, which
 * carries the current level, sub-level, save data and level awards. MetaSagaMiniGameRoot wraps a
 * session state together with an engine config name and a token bet.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaSagaGameEngine : VBMetaGameEngine
    {
        [JsonProperty("nodes")]
        public List<MetagameSagaLevelInfo> nodes;
    }
    
    /// <summary>
    /// One sub-node within a saga level: its id, its award, and the collectibles needed to finish
    /// it.
    /// </summary>
    public class SagaSubNodeInfo
    {
        [JsonProperty("id")]
        public int id;
        [JsonProperty("award")]
        public int award;
        [JsonProperty("collectiblesRequired")]
        public int collectiblesRequired;
    }
    
    [Serializable]
    public class MetagameSagaLevelInfo
    {
        [JsonProperty("id")]
        public int id;
        [JsonProperty("award")]
        public int award;
        [JsonProperty("name")]
        public string name;
        [JsonProperty("collectiblesRequired")]
        public int collectiblesRequired;
        [JsonProperty("isStretchGoal")]
        public bool isStretchGoal;
        [JsonProperty("subNodes")]
        public List<SagaSubNodeInfo> subNodes;
    }
    
    public class SubNodeSaveState
    {
        /// <summary>
        /// Save entry for one sub-node. Its status is kept as a raw int, not as the progression
        /// enum.
        /// </summary>
        public SubNodeSaveState(int id, int status, int collectiblesReq)
        {
            this.id                  = id;
            this.status              = status;
            collectiblesRequired     = collectiblesReq;
        }
    
        [JsonProperty("id")]
        public int id;
        [JsonProperty("status")]
        public int status;
        [JsonProperty("collectiblesRequired")]
        public int collectiblesRequired;
    }
    
    /// <summary>
    /// Filled from the clientData key. The spin params constructor starts it at ids -1, -1 and not
    /// complete, which is what it holds until a save arrives.
    /// </summary>
    public class MetaSagaSaveData
    {
        public MetaSagaSaveData(int nodeId, int subNodeId, bool nodeComplete)
        {
            completedNodeId    = nodeId;
            completedSubNodeId = subNodeId;
            isNodeComplete     = nodeComplete;
        }
        [JsonProperty("completedNodeId")]
        public int completedNodeId;
        [JsonProperty("completedSubNodeId")]
        public int completedSubNodeId;
        [JsonProperty("isNodeComplete")]
        public bool isNodeComplete;
    }

    public class MetaSagaSpinResult
    {
        [JsonProperty("tokensEarned")]
        public int                           tokensEarned;
        /// <summary>
        /// The JSON key "status" maps to levelStatus. Because it is a SortedDictionary, the
        /// level-to-status-string entries are ordered by level number.
        /// </summary>
        [JsonProperty("status")]
        public SortedDictionary<int, string> levelStatus;
        [JsonProperty("metaGameCompletionTriggered")]
        public bool                          metaGameCompletionTriggered;
        [JsonProperty("clientData")]
        public MetaSagaSaveData              saveData;
    }
    
    public class MetaSagaSpinResultVO : IMetaSpinResultVO
    {
        [JsonProperty("metaGameWins")]
        public MetaSagaSpinResult metaGameWins;
        [JsonProperty("newGameState")]
        public MetaSagaSessionState newSessionState;
        /// <summary>
        /// Read from a top-level key and returned by IsTLCCompleted. It is separate from
        /// metaGameWins.metaGameCompletionTriggered.
        /// </summary>
        [JsonProperty("metaGameCompletionTriggered")]
        public bool                 isMetaGameCompleted;
        [JsonProperty("totalPayout")]
        public int totalPayout;

        public Dictionary<int, int> GetCollectibles()
        {
            return newSessionState.GetCollectibles();
        }

        /// <summary>
        /// Returns the id of currentLevel from the session's spin params. currentLevel has no
        /// default, so it is null and this throws when the JSON omitted it.
        /// </summary>
        public int GetCurrentLevel()
        {
            return newSessionState.GetMiniGameSpinParams<MetaSagaMiniGameSpinParams>()
                                  .GetCurrentMetagameLevel();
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
    
    public class MetaSagaMiniGameSpinParams : VBMiniGameSpinParams, IMiniGameSpinParams
    {
       /// <summary>
       /// The defaults keep clientData and currentSubLevel non-null when the JSON leaves them out.
       /// currentLevel and levelAward have no default and stay null in that case.
       /// </summary>
       public MetaSagaMiniGameSpinParams()
        {
            currentNodeComplete = false;
            saveData            = new MetaSagaSaveData(-1, -1, false);
            currentSubLevel     = new SagaSubNodeInfo();
        }
       [JsonProperty("isComplete")]
       public bool                                     currentNodeComplete;
       [JsonProperty("isSubLevelComplete")]
       public bool                                     isSubLevelComplete;
       [JsonProperty("currentLevel")]
       public MetagameSagaLevelInfo                    currentLevel;
       [JsonProperty("currentSubLevel")]
       public SagaSubNodeInfo                          currentSubLevel;
       [JsonProperty("clientData")]
       public MetaSagaSaveData                         saveData;
       [JsonProperty("levelAward")]
       public SortedDictionary<int, long>              levelAward;
    
       public override int GetCurrentMetagameLevel()
       {
           return currentLevel.id;
       }
       
       public override void SetCurrentNodeComplete()
       {
           currentNodeComplete = true;
       }
    }
    
    
    
    public class MetaSagaSessionState : MetagameSessionState, IMesmoSessionState
     {
         
        /// <summary>
        /// The serializer ignores this raw property. The same "miniGameState" key instead fills
        /// minigameSpinParams as a typed object.
        /// </summary>
        [JsonIgnore]
        public Newtonsoft.Json.Linq.JRaw miniGameState { get; set; }
 
        [JsonProperty("miniGameState")]
        public MetaSagaMiniGameSpinParams minigameSpinParams { get; set; }
        public MetaSagaSessionState()
        {
            minigameSpinParams = new MetaSagaMiniGameSpinParams();
        }
 
        /// <summary>
        /// The type argument is ignored, so the saga params come back for any T and callers cast
        /// the result themselves.
        /// </summary>
        public override IMiniGameSpinParams GetMiniGameSpinParams<T>()
        {
           return minigameSpinParams;
        }
    }
    
    public class MetaSagaMiniGameRoot : IMiniGameRoot
    {
        [JsonProperty("state")]
        public MetaSagaSessionState rootObject;
    
        /// <summary>
        /// These initial values remain unless deserialized JSON replaces them.
        /// </summary>
        [JsonProperty("engineConfig")]
        public string               engineConfig = "useSUMM";
        [JsonProperty("tokensBet")]
        public int                  tokensBet    = 100;
    
        public MetaSagaMiniGameRoot()
        {
            rootObject           = new MetaSagaSessionState();
        }
        
        public IMesmoSessionState GetMesmoSessionState()
        {
            return rootObject;
        }
    }
}
