/*
 * Declares the JSON shapes exchanged with the bingo engine: payline outcomes, session counters,
 * spin request fields, spin results and the engine configuration. Each field's JsonProperty name
 * must match the key in the JSON. The non-public JsonConstructor constructors let Newtonsoft.Json
 * build these objects. VbEngineConfig keeps its mini-game section as raw JSON and parses it only
 * when asked.
 */
using System.Collections.Generic;
using com.norvedor.videobingo.core;
using Newtonsoft.Json;

namespace com.norvedor.videobingo
{
    public class Outcome
    {
        [JsonProperty("paylineType")]
        public int PaylineType;

        [JsonProperty("symbols")]
        public List<string> Symbols;

        [JsonProperty("iconPositions")]
        public List<int> IconPositions;

        [JsonProperty("paylineIndex")]
        public int PaylineIndex;

        [JsonProperty("symbolMultiplier")]
        public int SymbolMultiplier;

        [JsonProperty("multiplier")]
        public int Multiplier;

        [JsonProperty("payout")]
        public long Payout;

        [JsonConstructor]
        protected Outcome()
        {
            
        }
    }

    public class SessionState
    {
        [JsonProperty("winsThisSession")]
        public int WinsThisSession;

        [JsonProperty("gamePlayCounter")]
        public int GamePlayCounter;

        [JsonProperty("tokenBalance")]
        public long TokenBalance;

        [JsonConstructor]
        protected SessionState()
        {
        }
    }

    public abstract class SpinParameters
    {
        [JsonProperty("gameId")]
        public int GameId;

        /// <summary>
        /// The JSON key for this field is engineConfig, not its own name.
        /// </summary>
        [JsonProperty("engineConfig")]
        public string SlotConfigName;

        [JsonProperty("betUnit")]
        public long BetUnit;

        [JsonProperty("numLines")]
        public int NumLines;

        public abstract void SetSessionState<T>(T state) where T : SessionState;

        /// <summary>
        /// GameId is not set here and stays 0 until it is assigned.
        /// </summary>
        public SpinParameters(string slotConfigName, long betUnit, int numLines)
        {
            SlotConfigName = slotConfigName;
            BetUnit = betUnit;
            NumLines = numLines;
        }

        /// <summary>
        /// This constructor is private, so derived types must chain to the public constructor.
        /// </summary>
        [JsonConstructor]
        private SpinParameters()
        {
        }
    }

    public abstract class SpinResult
    {
        /// <summary>
        /// The entries are BingoOutcome objects, not the Outcome class above.
        /// </summary>
        [JsonProperty("outcomes")]
        public List<BingoOutcome> Outcomes;

        [JsonProperty("totalPayout")]
        public long TotalPayout;

        public abstract T GetSessionState<T>() where T : SessionState;

        [JsonConstructor]
        protected SpinResult()
        {

        }
    }

    public class VbEngineConfig<T, U> : IVbEngineConfig where T : meta.IVbMiniGameEngine where U : IVBClientConfig
    {
        [JsonProperty("name")]
        public string Name;

        [JsonProperty("reelSizes")]
        public List<int> ReelSizes;

        [JsonProperty("betOptions")]
        public List<long> BetOptions;

        [JsonProperty("payTables")]
        public Dictionary<string, VBCommonPayTable> PayTables;

        [JsonProperty("payTable")]
        public List<PayTableVO> PayTable;

        [JsonProperty("patterns")]
        public List<Pattern> patterns;

        /// <summary>
        /// This is kept as unparsed JSON so that GetMiniGameEngine can choose the element type
        /// later.
        /// </summary>
        [JsonProperty("miniGameEngines")]
        public Newtonsoft.Json.Linq.JRaw rawMiniGameConfig;

        [JsonProperty("clientConfig")]
        public U clientConfig;

        public IVBClientConfig GetClientConfig()
        {
            return clientConfig;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an unknown name, and the as cast
        /// returns null when the stored table is not a P.
        /// </summary>
        public P GetPayTable<P>(string name) where P : class
        {
            return PayTables[name] as P;
        }

        /// <summary>
        /// JRaw derives from JValue, and its Value is the raw JSON string. Each call parses that
        /// string into a new list and returns the first entry, so an empty array throws.
        /// </summary>
        public GameEngine GetMiniGameEngine<GameEngine>() where GameEngine : class
        {
            List<GameEngine> miniGameEngine = JsonConvert.DeserializeObject<List<GameEngine>>((string)((Newtonsoft.Json.Linq.JValue)rawMiniGameConfig).Value);
            return miniGameEngine[0];
        }
    
        public List<Pattern> GetPatterns()
        {
            return patterns;
        }

        public List<PayTableVO> GetPaytable()
        {
            return PayTable;
        }

        public Dictionary<string, VBCommonPayTable> GetPaytables()
        {
            return PayTables;
        }

        public List<long> GetBetOptions()
        {
            return BetOptions;
        }
    }

}
