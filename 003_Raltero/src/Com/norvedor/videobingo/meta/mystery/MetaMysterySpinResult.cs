/*
 * Win data from a mystery spin: tokens earned, level status strings keyed by level and kept in
 * ascending key order, a completion flag and returned save data.
 */
using System.Collections.Generic;
using UnityEngine;
using Mesmo;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.mystery
{	
    public class MetaMysterySpinResult
	{
		[JsonProperty("tokensEarned")]
		public int tokensEarned;

		[JsonProperty("status")]
		public SortedDictionary<int, string> levelStatus;

		[JsonProperty("metaGameCompletionTriggered")]
		public bool metaGameCompletionTriggered;

		[JsonProperty("clientData")]
		public MetaMysterySaveData saveData;
	}
}
