/*
 * Root object serialized with Newtonsoft.Json that holds the engine config string, the tokens bet
 * and a session state. These default to "useSUMM", 100 and a new VBCollectionSessionState.
 */
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.collection1
{
    public class VBCollectionMiniGameRoot : IMiniGameRoot
    {
        // engine config
        [JsonProperty("engineConfig")]
        public string engineConfig = "useSUMM";

        // tokens bet
        [JsonProperty("tokensBet")]
        public int tokensBet = 100;

        [JsonProperty("state")]
        public VBCollectionSessionState rootObject;

        public VBCollectionMiniGameRoot() : base()
        {
            rootObject = new VBCollectionSessionState();
        }

        public IMesmoSessionState GetMesmoSessionState()
        {
            // Returns the same state instance held in rootObject, so changes made through it
            // appear in the serialized root.
            return rootObject;
        }
    }
}
