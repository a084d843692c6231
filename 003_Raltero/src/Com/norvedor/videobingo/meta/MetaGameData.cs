/*
 * JSON shape of a meta game engine entry: type, id, version and a client data block of display
 * flags, with a brace-wrapped ToString for logs.
 */
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta
{
    public class VBMetaGameEngine : IVbMiniGameEngine
    {
        [JsonProperty("type")] public string type;
        [JsonProperty("id")] public string id;
        /// <summary>
        /// The JSON key gameVersion maps to metaGameVersion.
        /// </summary>
        [JsonProperty("gameVersion")] public string metaGameVersion;

        [JsonProperty("clientData")] public VBMetaGameEngineClientData clientData;

        public VBMetaGameEngineClientData GetMetagameClientData()
        {
            return clientData;
        }

        public override string ToString()
        {
            // Doubled braces print as literal braces; clientData is written as JSON, which gives
            // "null" when it is absent.
            return string.Format("{{type: {0}, id: {1}, gameVersion: {2}, clientData: {3}}}",
                type, id, metaGameVersion, JsonConvert.SerializeObject(clientData));
        }
    }

    public class VBMetaGameEngineClientData
    {
        [JsonProperty("metagameButtonType")] public string metagameButtonType;
        [JsonProperty("enableNodeProgression")] public bool enableNodeProgression;
        [JsonProperty("inProgressInfoText")] public string inProgressInfoText;
        [JsonProperty("showActualProgress")] public bool showActualProgress;
    }
}
