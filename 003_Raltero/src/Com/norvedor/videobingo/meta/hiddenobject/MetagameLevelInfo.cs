using System;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	/// <summary>
	/// One level's JSON settings: id, token award, display name, collectibles needed to finish it,
	/// and whether it is a stretch goal.
	/// </summary>
	[Serializable]
    public class MetagameLevelInfo
    {
		[JsonProperty("id")]
		public int id;
		
		[JsonProperty("award")]
		public int award;
		
		[JsonProperty("name")]
		public string name;

        [JsonProperty("collectiblesRequired")]
        public int collectiblesRequired;

        [JsonProperty("isStretchGoal")]
        public bool isStretchGoal;
	}
}
