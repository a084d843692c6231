/*
 * Deserialized metagame win data: tokens earned, per-level status strings keyed and ordered by
 * level number, and the completion flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaPathFinderSpinResult
	{
		[JsonProperty("tokensEarned")]
		public int tokensEarned;

		[JsonProperty("status")]
		public SortedDictionary<int, string> levelStatus;
		
		[JsonProperty("metaGameCompletionTriggered")]
		public bool metaGameCompletionTriggered;
	}
}
