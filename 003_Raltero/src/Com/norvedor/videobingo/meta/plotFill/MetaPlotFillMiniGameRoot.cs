/*
 * Root object that Json.NET reads and writes for the plot-fill mini-game: the session state under
 * "state", an engine config string and a token bet. GetMesmoSessionState exposes that state to
 * IMiniGameRoot callers.
 */
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class MetaPlotFillMiniGameRoot : IMiniGameRoot
    {
        [JsonProperty("state")]
        public MetaPlotFillSessionState rootObject;
        [JsonProperty("engineConfig")]
        public string engineConfig = "useSUMM";
        [JsonProperty("tokensBet")]
        public int tokensBet = 100;

        public MetaPlotFillMiniGameRoot()
        {
            // Creating the state here keeps GetMesmoSessionState non-null when the JSON has no
            // "state" key.
            rootObject = new MetaPlotFillSessionState();
        }

        public IMesmoSessionState GetMesmoSessionState()
        {
            return rootObject;
        }
    }
}
