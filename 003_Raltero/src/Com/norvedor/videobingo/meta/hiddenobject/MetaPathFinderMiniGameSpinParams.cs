/*
 * Mini-game spin parameters for the path-finder metagame, deserialized from JSON: the current
 * level's info and whether its node is complete.
 */
using Newtonsoft.Json;
using com.norvedor.videobingo.mini;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaPathFinderMiniGameSpinParams : VBMiniGameSpinParams, IMiniGameSpinParams
    {
        [JsonProperty("isComplete")]
        public bool currentNodeComplete;

        [JsonProperty("currentLevel")]
        public MetagameLevelInfo currentLevel;

        /// <summary>
        /// Reports the id of currentLevel, which therefore has to be set.
        /// </summary>
        public override int GetCurrentMetagameLevel()
        {
            return currentLevel.id;
        }

        public MetaPathFinderMiniGameSpinParams()
        {
            currentNodeComplete = false;
        }

        /// <summary>
        /// Marks the node complete; the constructor starts the flag at false.
        /// </summary>
        public override void SetCurrentNodeComplete()
        {
            currentNodeComplete = true;
        }
    }
}
