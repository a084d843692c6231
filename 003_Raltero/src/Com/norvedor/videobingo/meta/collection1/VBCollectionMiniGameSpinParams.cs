/*
 * Collection-specific mini-game state with a node-complete flag, tile positions and a level status
 * map. Empty defaults are set on construction, and the current metagame level is derived from the
 * level statuses.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace com.norvedor.videobingo.meta.collection1
{
    public class VBCollectionMiniGameSpinParams : VBMiniGameSpinParams, IMiniGameSpinParams
    {
        // is the current node completed
        [JsonProperty("isComplete")]
        public bool currentNodeComplete;

        // list of the tile positions for each checkpoint
        [JsonProperty("tilePositions")]
        public List<int> tilePositions;

        public VBCollectionMiniGameSpinParams() : base()
        {
            currentNodeComplete = false;
            tilePositions = new List<int>();
            // levelStatus is keyed by level index and kept sorted, so the lookup below visits
            // levels in ascending order.
            levelStatus = new SortedDictionary<int, string>();
        }

        public override void SetCurrentNodeComplete()
        {
            currentNodeComplete = true;
        }

        public override int GetCurrentMetagameLevel()
        {
            // Returns the lowest level whose status is InProgress or Unlocked, or -1 if none has
            // either status. For example, if level 0 is neither, level 1 is Unlocked and level 2
            // is InProgress, the result is 1.
            int currentMetaLevel = -1;
            
            foreach (var entry in levelStatus)
            {
                var entryStatus = MetaUtility.StatusToEnum(entry.Value);
                if (entryStatus == ENTRY_STATUS.InProgress || entryStatus == ENTRY_STATUS.Unlocked)
                {
                    currentMetaLevel = entry.Key;
                    break;
                }
            }
            return currentMetaLevel;
        }
    }
}
