// Stand-in for the Seam game backend (winners rush service): timed rushes ranking the players of a tier by the scores they add.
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
        private sealed class RushData
        {
            [JsonProperty("durationMinutes")] public double DurationMinutes;
            [JsonProperty("startTier")] public string StartTier;
            [JsonProperty("tierUpPositionLimit")] public int TierUpPositionLimit;
            [JsonProperty("tierDownPositionLimit")] public int TierDownPositionLimit;
            [JsonProperty("startRewards")] public JObject StartRewards = new JObject();
            [JsonProperty("rewardDefinitions")] public JArray RewardDefinitions = new JArray();
            [JsonProperty("featureConfig")] public JObject FeatureConfig = new JObject();
        }

        private RushData _rushData;
        private DateTime _rushEnd;
        /// <summary>User id -> score in the current rush, in the order the users joined it.</summary>
        private readonly List<KeyValuePair<string, long>> _rushScores = new List<KeyValuePair<string, long>>();

        partial void RegisterWinnersRushRoutes()
        {
            _rushData = JsonConvert.DeserializeObject<RushData>(File.ReadAllText(SeamServerSettings.FindDataFile("winnersrush-data.json")));
            foreach (var entry in _rushData.FeatureConfig)
                if (!_settings.FeatureConfig.ContainsKey(entry.Key)) _settings.FeatureConfig[entry.Key] = entry.Value.DeepClone();
            Map("GET", "/winnerrush/v1/conf/client", c =>
            {
                RequireUser(c);
                return new Reply(200, new JObject
                {
                    ["tierUpPositionLimit"] = _rushData.TierUpPositionLimit,
                    ["tierDownPositionLimit"] = _rushData.TierDownPositionLimit,
                    ["rewardDefinitions"] = _rushData.StartRewards.DeepClone()
                });
            });
            Map("POST", "/winnerrush/v1/ranks/user", AddRushScore);
            Map("GET", "/winnerrush/v1/ranks", RushRanks);
            Map("GET", "/rewards/v1/user/{status}/{skip}/{limit}", UserRewards);
        }

        /// <summary>Rewards assigned to players when a rush ended (their position's token reward), per user id.</summary>
        private readonly Dictionary<string, List<JObject>> _assignedRewards = new Dictionary<string, List<JObject>>();

        /// <summary>A page of the session user's rewards in that status (ASSIGNED until claimed).</summary>
        private Reply UserRewards(Call c)
        {
            User user = RequireUser(c);
            int skip = int.TryParse(c.PathParams["skip"], out int s) ? s : 0, limit = int.TryParse(c.PathParams["limit"], out int l) ? l : 100;
            var mine = _assignedRewards.TryGetValue(user.Id, out var list) ? list : new List<JObject>();
            return new Reply(200, new JArray(mine.Where(r => (string)r["status"] == c.PathParams["status"]).Skip(skip).Take(limit).Select(r => r.DeepClone())));
        }

        /// <summary>At a rush's end, each player whose position a reward definition covers is assigned its token amount.</summary>
        private void AssignRushRewards(DateTime earnedOn)
        {
            var ranked = _rushScores.Select((e, joined) => (e, joined)).OrderByDescending(x => x.e.Value).ThenBy(x => x.joined).Select(x => x.e.Key).ToList();
            for (int i = 0; i < ranked.Count; i++)
            {
                var definition = _rushData.RewardDefinitions.OfType<JObject>().FirstOrDefault(d => (int)d["startPosition"] <= i + 1 && i + 1 <= (int)d["endPosition"]);
                if (definition == null) continue;
                if (!_assignedRewards.TryGetValue(ranked[i], out var list)) _assignedRewards[ranked[i]] = list = new List<JObject>();
                list.Add(new JObject
                {
                    ["rewardId"] = (string)definition["rewardName"], ["assignedId"] = NewId(24), ["status"] = "ASSIGNED",
                    ["product"] = new JObject { ["balanceType"] = "token", ["balanceAmount"] = ((long)definition["amount"]).ToString() },
                    ["metadata"] = new JObject { ["position"] = i + 1, ["earnedOn"] = Iso(earnedOn) }
                });
            }
        }

        /// <summary>Adds the sent whole, non-negative score to the session user's total in the running rush.</summary>
        private Reply AddRushScore(Call c)
        {
            User user = RequireUser(c);
            var body = c.Json();
            if ((string)body["userId"] != user.Id)
                throw new SeamFault(403, ErrorCodes.Forbidden, "A session may only add its own user's score");
            double? score = (double?)body["score"];
            if (score == null || score.Value < 0 || score.Value != Math.Floor(score.Value))
                throw new SeamFault(400, ErrorCodes.BadRequest, "score must be a whole number of zero or more");
            int at = RushEntry(user);
            long total = _rushScores[at].Value + (long)score.Value;
            _rushScores[at] = new KeyValuePair<string, long>(user.Id, total);
            return new Reply(200, new JObject { ["userId"] = user.Id, ["score"] = total });
        }

        /// <summary>The running rush of the asker's tier: its players by score (ties: who joined first), rewards, status and dates.</summary>
        private Reply RushRanks(Call c)
        {
            User user = RequireUser(c);
            RushEntry(user);
            string tier = RushTier(user);
            var data = new JArray();
            var ranked = _rushScores.Select((e, joined) => (e, joined)).Where(x => RushTier(_users[x.e.Key]) == tier)
                .OrderByDescending(x => x.e.Value).ThenBy(x => x.joined).Select(x => x.e).ToList();
            for (int i = 0; i < ranked.Count; i++)
            {
                User rankedUser = _users[ranked[i].Key];
                data.Add(new JObject
                {
                    ["position"] = i + 1,
                    ["score"] = ranked[i].Value,
                    ["userId"] = rankedUser.Id,
                    ["nickName"] = (string)rankedUser.Profile["nickname"] ?? "Player " + rankedUser.Id.Substring(0, 6),
                    ["imageUrl"] = (string)rankedUser.Profile["imageUrl"] ?? "",
                    ["self"] = rankedUser == user
                });
            }
            return new Reply(200, new JObject
            {
                ["tier"] = tier,
                ["bucket"] = 1,
                ["status"] = "STARTED",
                ["currentDate"] = Iso(DateTime.UtcNow),
                ["endDate"] = Iso(_rushEnd),
                ["data"] = data,
                ["rewardDefinitions"] = _rushData.RewardDefinitions.DeepClone()
            });
        }

        /// <summary>The user's index in the running rush, joining it at 0; a rush past its end gives way to a new, empty one.</summary>
        private int RushEntry(User user)
        {
            if (DateTime.UtcNow >= _rushEnd)
            {
                AssignRushRewards(_rushEnd);
                _rushScores.Clear();
                _rushEnd = DateTime.UtcNow.AddMinutes(_rushData.DurationMinutes);
            }
            int at = _rushScores.FindIndex(e => e.Key == user.Id);
            if (at >= 0) return at;
            _rushScores.Add(new KeyValuePair<string, long>(user.Id, 0));
            return _rushScores.Count - 1;
        }

        private string RushTier(User user)
        {
            return (string)user.Profile["winnerRushTier"] ?? _rushData.StartTier;
        }
    }
}
