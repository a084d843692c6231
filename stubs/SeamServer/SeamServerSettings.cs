// Stand-in for the Seam game backend's configuration: app id, secrets, stage and the starting data, read from server-data.json.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    /// <summary>
    /// Settings of the Seam server stand-in, loaded from stubs/SeamServer/server-data.json. The same
    /// appId, secrets, region and stage must be given to the SDK (SeamEnvironment) so its signatures
    /// verify here.
    /// </summary>
    public sealed class SeamServerSettings
    {
        public const string FileName = "server-data.json";

        [JsonProperty("appId")] public string AppId { get; set; }
        [JsonProperty("appSecret")] public string AppSecret { get; set; }
        [JsonProperty("userSecret")] public string UserSecret { get; set; }
        [JsonProperty("masterSecret")] public string MasterSecret { get; set; }
        [JsonProperty("region")] public string Region { get; set; }
        [JsonProperty("stage")] public string Stage { get; set; }

        /// <summary>Balance type (token, medallion, ...) -> amount a new guest starts with.</summary>
        [JsonProperty("startingBalances")] public Dictionary<string, long> StartingBalances { get; set; } = new Dictionary<string, long>();

        /// <summary>Feature config key -> value, answered for the keys the app asks for.</summary>
        [JsonProperty("featureConfig")] public JObject FeatureConfig { get; set; } = new JObject();

        [JsonProperty("legalDocuments")] public List<LegalDocument> LegalDocuments { get; set; } = new List<LegalDocument>();

        /// <summary>Slots catalogue entries: {gameId, defaultCoinValue, defaultBaseBet}.</summary>
        [JsonProperty("games")] public JArray Games { get; set; } = new JArray();

        /// <summary>Progression id -> its levels.</summary>
        [JsonProperty("progressions")] public Dictionary<string, Progression> Progressions { get; set; } = new Dictionary<string, Progression>();

        /// <summary>Simple (timed) bonus type -> its timer.</summary>
        [JsonProperty("simpleBonuses")] public Dictionary<string, SimpleBonus> SimpleBonuses { get; set; } = new Dictionary<string, SimpleBonus>();

        /// <summary>Store category key -> its products, in the store's product shape.</summary>
        [JsonProperty("storeCategories")] public Dictionary<string, JArray> StoreCategories { get; set; } = new Dictionary<string, JArray>();

        /// <summary>Promotions answered as the current ones, in the promotions service's shape.</summary>
        [JsonProperty("promotions")] public JArray Promotions { get; set; } = new JArray();

        public sealed class LegalDocument
        {
            [JsonProperty("type")] public string Type { get; set; }
            [JsonProperty("version")] public string Version { get; set; }
            [JsonProperty("data")] public string Data { get; set; }
        }

        public sealed class Progression
        {
            [JsonProperty("description")] public string Description { get; set; }
            [JsonProperty("levels")] public List<ProgressionLevel> Levels { get; set; } = new List<ProgressionLevel>();
        }

        public sealed class ProgressionLevel
        {
            [JsonProperty("name")] public string Name { get; set; }
            /// <summary>Points needed to get through this level.</summary>
            [JsonProperty("size")] public long Size { get; set; }
        }

        public sealed class SimpleBonus
        {
            [JsonProperty("intervalMinutes")] public double IntervalMinutes { get; set; }
            /// <summary>Whether a new user may collect at once or must wait one interval first.</summary>
            [JsonProperty("readyAtStart")] public bool ReadyAtStart { get; set; }
        }

        public static SeamServerSettings Load(string path)
        {
            return JsonConvert.DeserializeObject<SeamServerSettings>(File.ReadAllText(path));
        }

        /// <summary>Loads the data file found by <see cref="FindDataFile"/>.</summary>
        public static SeamServerSettings LoadDefault()
        {
            return Load(FindDataFile());
        }

        /// <summary>server-data.json, found by <see cref="FindBeside"/>.</summary>
        public static string FindDataFile() => FindDataFile(FileName);

        /// <summary>The data file of that name found by <see cref="FindBeside"/>; throws when there is none.</summary>
        public static string FindDataFile(string fileName)
        {
            return FindBeside(fileName)
                ?? throw new FileNotFoundException($"{fileName} not found beside {AppContext.BaseDirectory} nor in a stubs/SeamServer folder above it");
        }

        /// <summary>
        /// A data file next to the running assembly, else in stubs/SeamServer in the nearest folder above it
        /// (the repository root when run from a build output folder); null when there is none.
        /// </summary>
        public static string FindBeside(string fileName)
        {
            string beside = Path.Combine(AppContext.BaseDirectory, fileName);
            if (File.Exists(beside)) return beside;
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "stubs", "SeamServer", fileName);
                if (File.Exists(candidate)) return candidate;
            }
            return null;
        }
    }
}
