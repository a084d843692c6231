/*
 * Per-spin parameters for plot fill, bound to short server JSON keys. They hold completion flags,
 * the sow and ack flags, a save flag with its client data, and the current level. The level id is
 * what the meta-game layer reads as its current level.
 */
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class MetaPlotFillMiniGameSpinParams : VBMiniGameSpinParams, IMiniGameSpinParams
    {
        [JsonProperty("isComplete")]
        public bool currentNodeComplete;
        [JsonProperty("isSubLevelComplete")]
        public bool isSubLevelComplete;
        [JsonProperty("currentLevel")]
        public MetaPlotFillLevelInfo currentLevel;
        [JsonProperty("sow")]
        public bool isSow;
        [JsonProperty("ack")]
        public bool isAck;

        [JsonProperty("saveData")]
        public bool doSaveData;

        [JsonProperty("clientData")]
        public MetaPlotFillSaveData saveData;

        public override int GetCurrentMetagameLevel()
        {
            // Reads the id from currentLevel, which the constructor creates; it throws only if
            // deserialization sets "currentLevel" to null.
            return this.currentLevel.id;
        }

        public MetaPlotFillMiniGameSpinParams()
        {
            currentNodeComplete = false;
            // Pre-filled so GetCurrentMetagameLevel returns 0 rather than throwing when the JSON
            // omits "currentLevel".
            currentLevel = new MetaPlotFillLevelInfo();
            saveData = new MetaPlotFillSaveData();
        }

        public override void SetCurrentNodeComplete()
        {
            this.currentNodeComplete = true;
        }
    }
}
