/*
 * Holds the JSON-mapped configuration of the mystery meta game. The engine carries a list of level
 * nodes, and each node gives its room, award, collectible requirement, hint timings and the items
 * hidden in it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MetaMysteryGameEngine : VBMetaGameEngine
    {
        [JsonProperty("nodes")]
        public List<MetaMysteryLevelInfo> nodes;
    }

    [System.Serializable]
    public class MetaMysteryLevelInfo
    {
        [JsonProperty("id")]
        public int id;
        [JsonProperty("roomId")]
        public int roomId;
        [JsonProperty("name")]
        public string name;
        [JsonProperty("award")]
        public int award;
        [JsonProperty("collectiblesRequired")]
        public int collectiblesRequired;
        [JsonProperty("isStretchGoal")]
        public bool isStretchGoal;
        [JsonProperty("hintRefreshTime")]
        public int hintRefreshTime;
        /// <summary>
        /// Read as seconds by the room object mediator, which waits this long before destroying a
        /// hint glow.
        /// </summary>
        [JsonProperty("hintRevealTime")]
        public int hintRevealTime;

        /// <summary>
        /// Mapped from the JSON key "mysteryItems", even though the field is named items.
        /// </summary>
        [JsonProperty("mysteryItems")]
        public List<MysteryItemInfo> items;
    }
}
