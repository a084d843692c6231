/*
 * Session state whose spin parameters are written to and read from the "miniGameState" JSON key,
 * while the raw miniGameState property is left out of serialization.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.norvedor.videobingo.meta.hiddenobject
{

    public class MetaPathFinderSessionState : MetagameSessionState, IMesmoSessionState
    {
        [JsonIgnore]
        public JRaw miniGameState { get; set; }

        [JsonProperty("miniGameState")]
        public MetaPathFinderMiniGameSpinParams minigameSpinParams { get; set; }

        public MetaPathFinderSessionState()
        {
            minigameSpinParams = new MetaPathFinderMiniGameSpinParams();
        }

        /// <summary>
        /// Returns the same spin params object whatever T is.
        /// </summary>
        public override IMiniGameSpinParams GetMiniGameSpinParams<T>()
        {
            return minigameSpinParams;
        }

    }
}
