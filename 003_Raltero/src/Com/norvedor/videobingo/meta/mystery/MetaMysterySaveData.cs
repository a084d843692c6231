/*
 * Client-side save for the mystery meta game, plus per-item found flags. The constructor sets
 * levelId to -1, gives an empty item list and clears the intro, outro and node flags. The
 * character name stays null and both counters start at zero.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MetaMysterySaveData
	{
		[JsonProperty("levelId")]
		public int levelId;

		[JsonProperty("itemsState")]
		public List<MysteryItemState> itemsState;

        [JsonProperty("characterName")]
        public string characterName;

		[JsonProperty("isIntroComplete")]
		public bool isIntroComplete;

		[JsonProperty("isOutroComplete")]
		public bool isOutroComplete;

		[JsonProperty("isNodeComplete")]
		public bool isNodeComplete;

        [JsonProperty("SkipCountForLevel")]
        public int SkipCountForLevel;

        [JsonProperty("HintCountForLevel")]
        public int HintCountForLevel;
        public MetaMysterySaveData()
		{
			levelId = -1;
			itemsState = new List<MysteryItemState>();
            isIntroComplete = false;
            isOutroComplete = false;
            isNodeComplete = false;
        }
	}

	/// <summary>
	/// Pairs an item id with whether that item was found.
	/// </summary>
	public class MysteryItemState
	{
		[JsonProperty("id")]
		public int id;
		/// <summary>
		/// The field is IsFound, but its JSON key is lowercase isFound.
		/// </summary>
		[JsonProperty("isFound")]
		public bool IsFound;

		public MysteryItemState(int id, bool isFound)
		{
			this.id = id;
			IsFound = isFound;
		}
	}
}
