/*
 * Configuration for one mystery item: id, name, award and collectibles required, each read from
 * JSON under a matching key.
 */
using UnityEngine;
using Mesmo;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MysteryItemInfo
    {
        [JsonProperty("id")]
        public int id;
        [JsonProperty("name")]
        public string name;
        [JsonProperty("award")]
        public int award;
        [JsonProperty("collectiblesRequired")]
        public int collectiblesRequired;
    }
}
