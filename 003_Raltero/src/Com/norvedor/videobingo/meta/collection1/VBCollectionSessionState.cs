/*
 * Session state that carries the collection mini-game parameters under the "miniGameState" JSON
 * key and creates empty parameters when constructed.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.norvedor.videobingo.meta.collection1
{
    public class VBCollectionSessionState : MetagameSessionState, IMesmoSessionState
    {
        [JsonProperty("miniGameState")]
        public VBCollectionMiniGameSpinParams miniGameSpinParams;

        public VBCollectionSessionState()
        {
            miniGameSpinParams = new VBCollectionMiniGameSpinParams();
        }

        public override IMiniGameSpinParams GetMiniGameSpinParams<T>()
        {
            // The type argument T is not used. The same VBCollectionMiniGameSpinParams object is
            // always returned, and callers cast it to the type they need.
            return miniGameSpinParams;
        }

        /// <summary>
        /// JsonIgnore keeps this raw value out of serialization in both directions.
        /// </summary>
        [JsonIgnore]
        public JRaw miniGameState { get; set; }
    }
}
