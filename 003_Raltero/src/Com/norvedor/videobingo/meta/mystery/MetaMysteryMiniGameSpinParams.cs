/*
 * Spin parameters for the mystery meta game, serialised under the JSON names shown. The
 * constructor starts with the node incomplete, empty save data and no found items, and
 * SetCurrentNodeComplete sets the completion flag.
 */
using System.Collections.Generic;
using UnityEngine;
using Mesmo;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.mystery
{
	public class MetaMysteryMiniGameSpinParams : VBMiniGameSpinParams, IMiniGameSpinParams
	{
		[JsonProperty("isComplete")]
		public bool currentNodeComplete;

		[JsonProperty("isSubLevelComplete")]
        public bool isSubLevelComplete;

		[JsonProperty("currentLevel")]
		public MetaMysteryLevelInfo currentLevel;

		[JsonProperty("itemsFound")]
		public List<int> itemsFound;

		[JsonProperty("clientData")]
		public MetaMysterySaveData saveData;
		
		/// <summary>
		/// The constructor leaves currentLevel null, so this throws NullReferenceException until a
		/// level has been deserialised or set.
		/// </summary>
		public override int GetCurrentMetagameLevel()
		{
			return currentLevel.id;
		}

		public MetaMysteryMiniGameSpinParams()
		{
			currentNodeComplete = false;
			saveData = new MetaMysterySaveData();
			itemsFound = new List<int>();
		} 

		public override void SetCurrentNodeComplete()
		{
			currentNodeComplete = true;
		}
	}
}
