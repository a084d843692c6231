/*
 * JSON root object for a path-finder mini game request: the session state goes under "state", next
 * to the engine config string and the token bet, which default to the values set below.
 */
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.hiddenobject
{

    public class MetaPathFinderMiniGameRoot :IMiniGameRoot
    {
        [JsonProperty ("state")]
        public MetaPathFinderSessionState rootObject;

        [JsonProperty ("engineConfig")]
        public string engineConfig = "useSUMM";

        [JsonProperty ("tokensBet")]
        public int tokensBet = 100;

        public MetaPathFinderMiniGameRoot()
        {
            rootObject = new MetaPathFinderSessionState();
        }

        public IMesmoSessionState GetMesmoSessionState() {
            return rootObject;
        }
    }
}
