using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.collection1
{
    /// <summary>
    /// Specific implementation of result VO to be deserialized from metagames service response. 
    /// </summary>
    public class MetagameCollection1SpinResultVO : IMetaSpinResultVO
    {
        // Contains metagame wins for collection1
        [JsonProperty("metaGameWins")]
        public MetaTilePuzzleSpinResult metaGameWins;

        // The current updated playthrough with the state of meter, progression meter and node info
        [JsonProperty("newGameState")]
        public VBCollectionSessionState newSessionState;

        // current TLC has been completed
        [JsonProperty("metaGameCompletionTriggered")]
        public bool isMetaGameCompleted;

        // total payout to be visualized
        [JsonProperty("totalPayout")]
        public int totalPayout;

        // A list of badge ids that user has successfully won
        [JsonProperty("badgesWon")]
        public List<int> badgesWon;

        /// <summary>
        /// Get the response about collectibles awards hit by the player
        /// </summary>
        /// <returns>
        /// Dictionary with key as the collectible zero-based index and
        /// awarded quantity as the value
        /// </returns>
        public Dictionary<int, int> GetCollectibles()
        {
            // Forwards to the new session state, so a response without "newGameState" causes a
            // null dereference.
            return newSessionState.GetCollectibles();
        }

        /// <summary>
        /// Get the total user token balance after current spin
        /// </summary>
        /// <returns>Token balance after current spin</returns>
        public long GetTokenBalance()
        {
            return newSessionState.TokenBalance;
        }

        /// <summary>
        /// Is TLC was fully completed after current spin
        /// </summary>
        public bool IsTLCCompleted()
        {
            return isMetaGameCompleted;
        }

        /// <summary>
        /// The index of current metagame level 
        /// </summary>
        public int GetCurrentLevel()
        {
            // Derived from the new state's levelStatus, so this is -1 when no level is InProgress
            // or Unlocked.
            return newSessionState.GetMiniGameSpinParams<VBCollectionMiniGameSpinParams>().GetCurrentMetagameLevel();
        }
    }
}
