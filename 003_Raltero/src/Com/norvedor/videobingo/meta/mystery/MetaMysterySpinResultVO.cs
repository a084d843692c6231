/*
 * Mystery spin result as seen through the shared meta-result interface. Collectibles, current
 * level and token balance are all read from the new session state, so each of those getters throws
 * if newGameState was absent. IsTLCCompleted returns the completion flag.
 */
using System.Collections.Generic;
using Mesmo;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.mystery
{		
	public class MetaMysterySpinResultVO : IMetaSpinResultVO
	{
        [JsonProperty("metaGameWins")]
        public MetaMysterySpinResult metaGameWins;

        [JsonProperty("newGameState")]
        public MetaMysterySessionState newSessionState;

        [JsonProperty("metaGameCompletionTriggered")]
        public bool isMetaGameCompleted;

        [JsonProperty("totalPayout")]
        public int totalPayout;
        
		public Dictionary<int, int> GetCollectibles ()
		{
			return newSessionState.GetCollectibles ();
		}

		public int GetCurrentLevel ()
		{
			// Goes through the spin params to currentLevel.id, so this also throws if the state
			// carries no current level.
			return newSessionState.GetMiniGameSpinParams<MetaMysteryMiniGameSpinParams>().GetCurrentMetagameLevel();
		}

		public long GetTokenBalance ()
		{
			return newSessionState.TokenBalance;
		}

		public bool IsTLCCompleted ()
		{
			return isMetaGameCompleted;
		}
	}
}
