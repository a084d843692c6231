/*
 * Server spin result for the metagame; the IMetaSpinResultVO members read collectibles, current
 * level and token balance from the new session state and completion from the top-level flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.mini;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaPathFinderSpinResultVO : IMetaSpinResultVO
	{
		[JsonProperty("metaGameWins")]
        public MetaPathFinderSpinResult metaGameWins;

        [JsonProperty("newGameState")]
        public MetaPathFinderSessionState newSessionState;

        [JsonProperty("metaGameCompletionTriggered")]
        public bool isMetaGameCompleted;

        [JsonProperty("totalPayout")]
        public int totalPayout;

        public Dictionary<int, int> GetCollectibles()
        {
            return newSessionState.GetCollectibles();
        }

        /// <summary>
        /// The level is read from the session's MetaHiddenObjectMiniGameSpinParams.
        /// </summary>
        public int GetCurrentLevel()
        {
            return newSessionState.GetMiniGameSpinParams<MetaHiddenObjectMiniGameSpinParams>().GetCurrentMetagameLevel();
        }

        public long GetTokenBalance()
        {
            return newSessionState.TokenBalance;
        }

        /// <summary>
        /// Reports the top-level completion flag, not the same-named one inside metaGameWins.
        /// </summary>
        public bool IsTLCCompleted()
        {
            return isMetaGameCompleted;
        }
    }
}
