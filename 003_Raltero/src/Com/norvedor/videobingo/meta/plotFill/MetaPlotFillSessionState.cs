/*
 * Session state for plot fill. The "miniGameState" JSON key deserializes straight into typed spin
 * params, while the JRaw property is ignored by Json.NET. GetMiniGameSpinParams returns that same
 * typed object whatever T is requested.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class MetaPlotFillSessionState : MetagameSessionState, IMesmoSessionState
    {
        [JsonIgnore]
        public JRaw miniGameState { get; set; }

        [JsonProperty("miniGameState")]
        public MetaPlotFillMiniGameSpinParams minigameSpinParams { get; set; }

        public MetaPlotFillSessionState()
        {
            this.minigameSpinParams = new MetaPlotFillMiniGameSpinParams();
        }

        /// <summary>
        /// T is not used; every call hands back the one MetaPlotFillMiniGameSpinParams instance.
        /// </summary>
        public override IMiniGameSpinParams GetMiniGameSpinParams<T>()
        {
            return this.minigameSpinParams;
        }
    }
}
