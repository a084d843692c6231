/*
 * Describes the dice-board spin result and session state as read from JSON and exposes them
 * through the shared meta interfaces. MetaDiceBoardSpinResultVO answers level, collectibles, token
 * balance and completion queries by delegating to its session state or top-level fields, the
 * session state holds the mini-game params, and MetaDiceBoardMiniGameRoot wraps a session state
 * together with fixed engine and bet defaults.
 */
using System.Collections.Generic;
using static com.norvedor.videobingo.meta.MetagameModel;
namespace com.norvedor.videobingo.meta.diceBoard
{
    public class MetaDiceBoardSpinResultVO : IMetaSpinResultVO
    {
        [Newtonsoft.Json.JsonProperty("metaGameWins")]
        public MetaDiceBoardSpinResult metaGameWins;

        [Newtonsoft.Json.JsonProperty("newGameState")]
        public MetaDiceBoardSessionState newSessionState;

        [Newtonsoft.Json.JsonProperty("metaGameCompletionTriggered")]
        public bool isMetaGameCompleted;

        [Newtonsoft.Json.JsonProperty("totalPayout")]
        public int totalPayout;

        public Dictionary<int, int> GetCollectibles()
        {
            return newSessionState.GetCollectibles();
        }
        public int GetCurrentLevel()
        {
            // Walks session state, then mini-game params, then currentLevel.id; any of these being
            // null in the payload throws NullReferenceException.
            return newSessionState.GetMiniGameSpinParams<MetaDiceBoardMiniGameSpinParams>().GetCurrentMetagameLevel();
        }
        public long GetTokenBalance()
        {
            return newSessionState.TokenBalance;
        }
        /// <summary>
        /// Returns the top-level metaGameCompletionTriggered, not the flag of the same name inside
        /// metaGameWins.
        /// </summary>
        public bool IsTLCCompleted()
        {
            return isMetaGameCompleted;
        }

    }

    public class MetaDiceBoardSessionState : MetagameSessionState, IMesmoSessionState
    {
        /// <summary>
        /// Ignored by the serializer; the "miniGameState" key is read into minigameSpinParams below
        /// instead.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Newtonsoft.Json.Linq.JRaw miniGameState { get; set; }

        [Newtonsoft.Json.JsonProperty("miniGameState")]
        public MetaDiceBoardMiniGameSpinParams minigameSpinParams { get; set; }

        public MetaDiceBoardSessionState()
        {
            minigameSpinParams = new MetaDiceBoardMiniGameSpinParams();
        }

        /// <summary>
        /// The type argument is ignored; every call returns the same dice-board params object.
        /// </summary>
        public override IMiniGameSpinParams GetMiniGameSpinParams<T>()
        {
            return minigameSpinParams;
        }
    }

    public class MetaDiceBoardMiniGameSpinParams : VBMiniGameSpinParams, IMiniGameSpinParams
    {
        [Newtonsoft.Json.JsonProperty("isComplete")]
        public bool currentNodeComplete;

        [Newtonsoft.Json.JsonProperty("isSubLevelComplete")]
        public bool isSubLevelComplete;

        [Newtonsoft.Json.JsonProperty("currentLevel")]
        public MetaDiceBoardLevelInfo currentLevel;

        [Newtonsoft.Json.JsonProperty("ack")]
        public bool isAck;

        [Newtonsoft.Json.JsonProperty("saveData")]
        public bool doSaveData;

        [Newtonsoft.Json.JsonProperty("clientData")]
        public MetaDiceBoardSaveData saveData;

        /// <summary>
        /// An explicit null currentLevel in the JSON replaces the instance made by the constructor,
        /// and this call then throws.
        /// </summary>
        public override int GetCurrentMetagameLevel()
        {
            return currentLevel.id;
        }

        public MetaDiceBoardMiniGameSpinParams()
        {
            currentNodeComplete = false;
            currentLevel = new MetaDiceBoardLevelInfo();
            saveData = new MetaDiceBoardSaveData();
        }

        public override void SetCurrentNodeComplete()
        {
            currentNodeComplete = true;
        }
    }

    public class MetaDiceBoardMiniGameRoot : IMiniGameRoot
    {
        [Newtonsoft.Json.JsonProperty("state")]
        public MetaDiceBoardSessionState rootObject;

        /// <summary>
        /// Field initializers set these defaults, so a root built in code carries "useSUMM" and a
        /// bet of 100 unless they are changed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("engineConfig")]
        public string engineConfig = "useSUMM";

        [Newtonsoft.Json.JsonProperty("tokensBet")]
        public int tokensBet = 100;

        public MetaDiceBoardMiniGameRoot()
        {
            // Pre-created so GetMesmoSessionState returns a non-null state for a root built in
            // code.
            rootObject = new MetaDiceBoardSessionState();
        }

        public IMesmoSessionState GetMesmoSessionState()
        {
            return rootObject;
        }
    }

}
