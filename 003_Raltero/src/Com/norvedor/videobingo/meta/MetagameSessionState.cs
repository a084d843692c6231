/*
 * Maps the server's metagame session JSON onto fields by their JsonProperty names and exposes them
 * through getter methods. The mini-game state stays as raw JSON and is parsed into a caller-chosen
 * type on each request.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.norvedor.videobingo.meta
{
    public class MetagameSessionState : SessionState, IMesmoSessionState
    {
        /// <summary>
        /// Kept as raw JSON text so it can be parsed later into whatever spin-params type the
        /// caller asks for.
        /// </summary>
        [JsonProperty("miniGameState")]
        public JRaw miniGameState { get; set; }
        
        [JsonProperty("collectibles")]
        public Dictionary<int, int> collectibles;

        [JsonProperty("collectiblesRequired")]
        public int collectiblesRequired;

        [JsonProperty("totalNumberOfBingosAchieved")] 
        public int totalBingos;
        
        [JsonProperty("totalNumberOfCardsPlayed")] 
        public int totalCards;

        [JsonProperty("gameVersion")]
        public string gameVersion;

        [JsonProperty("isFreeRoundActive")] 
        public bool freeRoundEnabled;

        public Dictionary<int, int> GetCollectibles()
        {
            return collectibles;
        }

        public int GetCollectiblesRequired()
        {
            return collectiblesRequired;
        }
        
        /// <summary>
        /// JRaw is a JValue whose Value is the raw JSON string. Casting it to string and
        /// deserializing parses the stored state into T. Each call parses again and returns a new
        /// object.
        /// </summary>
        public virtual IMiniGameSpinParams GetMiniGameSpinParams<T>() where T : IMiniGameSpinParams
        {
            var mg = JsonConvert.DeserializeObject<T>((string)((JValue)miniGameState).Value);

            // Records both the parsed object and the raw text as a breadcrumb, so a bad state can
            // be traced.
            VBLog.LeaveBreadcrumb("Type:"+mg+"\nData:"+((JValue) miniGameState).Value);

            return mg as IMiniGameSpinParams;
        }

        public int TotalBingos => totalBingos;
        public int TotalCards => totalCards;

        public bool IsFreeRoundEnabled()
        {
            return freeRoundEnabled;
        }

        public string GetGameEngineVersion()
        {
            return gameVersion;
        }
    }
}
