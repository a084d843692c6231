/*
 * JSON model of one milestone; the levelCompleteID key maps to levelId, and ToString prints the
 * fields in brace form for logs.
 */
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta
{
    public class MilestoneData
    {
        [JsonProperty("id")] public int id;
        [JsonProperty("levelCompleteID")]public int levelId;
        [JsonProperty("name")] public string name;
        [JsonProperty("enemiesToKill")]public int enemiesToKill;

        public override string ToString()
        {
            return string.Format("{{name: {0}, id: {1}, levelCompleteID: {2}, enemiesToKill: {3}}}", name, id, levelId, enemiesToKill);
        }
    }
}
