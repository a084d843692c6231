// Stand-in for the Seam game backend (lobby side): player XP contributions with level-ups and level rewards, the machine configurations of the sublobbies, and the host's feature config.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        private sealed class LobbyData
        {
            /// <summary>Store categories added to the ones of server-data.json (the sublobbies' machine configurations).</summary>
            [JsonProperty("storeCategories")] public Dictionary<string, JArray> StoreCategories = new Dictionary<string, JArray>();
            /// <summary>Progression id -> level number -> reward ids given on reaching that level.</summary>
            [JsonProperty("levelRewards")] public Dictionary<string, Dictionary<int, List<string>>> LevelRewards = new Dictionary<string, Dictionary<int, List<string>>>();
            /// <summary>Feature config values added to the ones of server-data.json (host notifications).</summary>
            [JsonProperty("featureConfig")] public JObject FeatureConfig = new JObject();
        }

        private LobbyData _lobbyData;

        partial void RegisterLobbyRoutes()
        {
            _lobbyData = JsonConvert.DeserializeObject<LobbyData>(File.ReadAllText(SeamServerSettings.FindDataFile("lobby-data.json")));
            foreach (var category in _lobbyData.StoreCategories)
                if (!_settings.StoreCategories.ContainsKey(category.Key)) _settings.StoreCategories[category.Key] = category.Value;
            foreach (var entry in _lobbyData.FeatureConfig)
                if (!_settings.FeatureConfig.ContainsKey(entry.Key)) _settings.FeatureConfig[entry.Key] = entry.Value.DeepClone();

            Map("PUT", "/progression/v1/user", Contribute);
            Map("POST", "/users/logout", Logout);

            // A progression's levels (the map read) carry the reward ids its levels give (lobby-data.json's levelRewards).
            var read = _routes.First(r => r.Method == "GET" && string.Join("/", r.Segments) == "progression/v1/progression/read/{id}");
            var plain = read.Handler;
            read.Handler = c =>
            {
                Reply reply = plain(c);
                if (reply.Body is JObject body && body["levels"] is JArray levels)
                    foreach (JObject level in levels)
                        level["rewards"] = new JArray(LevelRewardIds(c.PathParams["id"], (int)level["level"]));
                return reply;
            };
        }

        /// <summary>The user's status (optin, optout, required) for the current version of a legal document.</summary>
        public string LegalStatus(string userId, string type)
        {
            var version = _settings.LegalDocuments.First(d => d.Type == type).Version;
            return _opts.TryGetValue(userId, out var opts) ? (string)opts.LastOrDefault(o => (string)o["type"] == type && (string)o["version"] == version)?["status"] ?? "required" : "required";
        }

        /// <summary>Ends the calling session: its token is refused from then on.</summary>
        private Reply Logout(Call c)
        {
            RequireUser(c);
            _sessions.Remove(c.SessionToken);
            return new Reply(200, new JObject());
        }

        /// <summary>
        /// Body {"contributions": {progressionId: amount}}: adds each amount to the user's points (never
        /// below zero) and answers the contributed progressions in the /user/me shape, each with its
        /// "action" (up, down, done when the last level fills, else none) and the rewards of the levels reached.
        /// </summary>
        private Reply Contribute(Call c)
        {
            User user = RequireUser(c);
            if (!(c.Json()["contributions"] is JObject contributions))
                throw new SeamFault(400, ErrorCodes.BadRequest, "contributions must be an object");

            var before = new Dictionary<string, (int level, bool full)>();
            foreach (var contribution in contributions.Properties())
            {
                if (!_settings.Progressions.TryGetValue(contribution.Name, out var progression) || progression.Levels.Count == 0)
                    throw new SeamFault(404, ErrorCodes.NotFound, $"Unknown progression '{contribution.Name}'");
                if (contribution.Value.Type != JTokenType.Integer)
                    throw new SeamFault(400, ErrorCodes.BadRequest, $"Contribution to '{contribution.Name}' must be a whole number");
                user.ProgressionTotals.TryGetValue(contribution.Name, out long total);
                before[contribution.Name] = (LevelOf(progression, total), total >= progression.Levels.Sum(l => l.Size));
                user.ProgressionTotals[contribution.Name] = Math.Max(0, total + (long)contribution.Value);
            }

            var all = (JObject)((JObject)MyProgression(c).Body)["progressions"];
            var answer = new JObject();
            foreach (var id in before.Keys)
            {
                var entry = (JObject)all[id];
                var progression = _settings.Progressions[id];
                int level = (int)entry["level"];
                bool full = (long)entry["total"] >= progression.Levels.Sum(l => l.Size);
                entry["action"] = level > before[id].level ? "up" : level < before[id].level ? "down" : full && !before[id].full ? "done" : "none";
                var rewards = new JArray();
                for (int reached = before[id].level + 1; reached <= level; reached++)
                    foreach (string rewardId in LevelRewardIds(id, reached))
                        rewards.Add(new JObject { ["rewardId"] = rewardId, ["product"] = ProductById(rewardId), ["type"] = "progression", ["status"] = "assigned" });
                entry["rewards"] = rewards;
                answer[id] = entry;
            }
            return new Reply(200, new JObject { ["progressions"] = answer });
        }

        /// <summary>The level (1-based) a total of points stands at, as /user/me works it out.</summary>
        private static int LevelOf(SeamServerSettings.Progression progression, long total)
        {
            long before = 0;
            int index = 0;
            while (index < progression.Levels.Count - 1 && total >= before + progression.Levels[index].Size)
            {
                before += progression.Levels[index].Size;
                index++;
            }
            return index + 1;
        }

        /// <summary>Reward ids a level of a progression gives (for a progression map, e.g. "machine.{sku}").</summary>
        private List<string> LevelRewardIds(string progressionId, int level)
        {
            return _lobbyData.LevelRewards.TryGetValue(progressionId, out var levels) && levels.TryGetValue(level, out var ids) ? ids : new List<string>();
        }

        /// <summary>The store product of that id in any category, or null.</summary>
        private JToken ProductById(string id)
        {
            return _settings.StoreCategories.Values.SelectMany(p => p).FirstOrDefault(p => (string)p["_id"] == id)?.DeepClone();
        }
    }
}
