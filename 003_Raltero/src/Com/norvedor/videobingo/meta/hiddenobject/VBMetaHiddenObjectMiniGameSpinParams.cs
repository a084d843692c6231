/*
 * Defines the JSON shapes for the hidden-object mini-game, serialized with Newtonsoft.Json. Spin
 * params carry the completion flag, save data, current level and revealed objects. A session state
 * wraps the spin params, and a root object wraps the session state together with an engine config
 * string and a token bet. The constructors create the nested objects and lists, but not
 * currentLevel, so GetCurrentMetagameLevel needs that level to be set or deserialized first.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaHiddenObjectMiniGameSpinParams : VBMiniGameSpinParams, IMiniGameSpinParams
    {
        [JsonProperty("isComplete")]
        public bool currentNodeComplete;

        [JsonProperty("clientData")]
        public MetaHiddenObjectSaveData saveData;

        [JsonProperty("currentLevel")]
        public MetaLevelInfo currentLevel;

        [JsonProperty("objectUnhide")]
        public List<RevealedObject> revealedObjectIds;

        public MetaHiddenObjectMiniGameSpinParams()
        {
            saveData = new MetaHiddenObjectSaveData();
            currentNodeComplete = false;
            revealedObjectIds = new List<RevealedObject>();
        }

        public override int GetCurrentMetagameLevel()
        {
            return currentLevel.id;
        }

        public override void SetCurrentNodeComplete()
        {
            currentNodeComplete = true;
        }
    }

    public class MetaHiddenObjectSessionState : MetagameSessionState, IMesmoSessionState
    {
        [JsonProperty("miniGameState")]
        public MetaHiddenObjectMiniGameSpinParams miniGameSpinParams;

        /// <summary>
        /// JsonIgnore keeps this raw property out of serialization, so the typed miniGameSpinParams
        /// field alone is bound to the "miniGameState" name.
        /// </summary>
        [JsonIgnore]
        public Newtonsoft.Json.Linq.JRaw miniGameState { get; set; }

        public MetaHiddenObjectSessionState()
        {
            miniGameSpinParams = new MetaHiddenObjectMiniGameSpinParams();
        }

        /// <summary>
        /// The type argument is not used; the same params object is returned for any T.
        /// </summary>
        public override IMiniGameSpinParams GetMiniGameSpinParams<T>()
        {
            return miniGameSpinParams;
        }
    }

    public class MetaHiddenObjectMiniGameRoot : IMiniGameRoot
    {
        [JsonProperty("state")]
        public MetaHiddenObjectSessionState rootObject;

        [JsonProperty("engineConfig")]
        public string engineConfig = "useSUMM";

        /// <summary>
        /// These defaults are serialized unless they are overwritten, so a new root sends a bet of
        /// 100.
        /// </summary>
        [JsonProperty("tokensBet")]
        public int tokensBet = 100;

        public MetaHiddenObjectMiniGameRoot()
        {
            rootObject = new MetaHiddenObjectSessionState();
        }

        public IMesmoSessionState GetMesmoSessionState()
        {
            return rootObject;
        }

    }

    public class ObjectState
    {
        [JsonProperty("id")]
        public int id;

        [JsonProperty("isHidden")]
        public bool IsHidden;

        /// <summary>
        /// Pairs an object id with its hidden flag, serialized as "id" and "isHidden".
        /// </summary>
        public ObjectState(int id, bool isHidden)
        {
            this.id = id;
            this.IsHidden = isHidden;
        }
    }
}
