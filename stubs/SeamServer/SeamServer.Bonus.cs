// Stand-in for the Seam game backend (bonus and gift services): timed bonus claims with streaks, bonus configurations, gift claims and search.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        /// <summary>Gift error codes the app tells apart (see the app's gift redeem command).</summary>
        public static class GiftErrorCodes
        {
            public const int AlreadyClaimed = 1100005;
            public const int OutOfGifts = 1100006;
            public const int Expired = 1100007;
            public const int NotReady = 1100008;
        }

        private sealed class BonusData
        {
            [JsonProperty("bonusConfigs")] public List<JObject> BonusConfigs = new List<JObject>();
            [JsonProperty("gifts")] public List<Gift> Gifts = new List<Gift>();
        }

        private sealed class Gift
        {
            [JsonProperty("_id")] public string Id;
            [JsonProperty("key")] public string Key;
            [JsonProperty("name")] public string Name;
            [JsonProperty("reward")] public JObject Reward;
            [JsonProperty("maxNumberRewards")] public int MaxNumberRewards;
            [JsonProperty("appliedRewards")] public int AppliedRewards;
            [JsonProperty("state")] public string State;
            [JsonProperty("start")] public DateTime Start;
            [JsonProperty("end")] public DateTime End;
        }

        private BonusData _bonusData;
        /// <summary>"userId/bonusType" -> consecutive claims so far.</summary>
        private readonly Dictionary<string, int> _bonusStreaks = new Dictionary<string, int>();
        /// <summary>User id -> keys of the gifts that user has claimed.</summary>
        private readonly Dictionary<string, HashSet<string>> _claimedGifts = new Dictionary<string, HashSet<string>>();

        partial void RegisterBonusRoutes()
        {
            _bonusData = JsonConvert.DeserializeObject<BonusData>(File.ReadAllText(BonusDataFile()));
            // Each configured timed bonus gets a timer (new users may collect at once) unless server-data.json already sets one.
            foreach (JObject config in _bonusData.BonusConfigs)
            {
                string key = (string)config["key"];
                if (!_settings.SimpleBonuses.ContainsKey(key))
                    _settings.SimpleBonuses[key] = new SeamServerSettings.SimpleBonus { IntervalMinutes = (double?)config["value"]?["interval"]?["value"] ?? 60, ReadyAtStart = true };
            }

            Map("POST", "/bonus/v1/simpleoption/{type}", ClaimSimpleBonus);
            Map("GET", "/bonus/v1/configuration/{key}", c => new Reply(200, BonusConfig(c.PathParams["key"])));
            Map("GET", "/gift/v1/claim/{key}", ClaimGift);
            Map("GET", "/gift/v1/search", SearchGifts);
        }

        /// <summary>bonus-data.json beside the running assembly, else beside this source file.</summary>
        private static string BonusDataFile([CallerFilePath] string sourceFile = "")
        {
            string beside = Path.Combine(AppContext.BaseDirectory, "bonus-data.json");
            return File.Exists(beside) ? beside : Path.Combine(Path.GetDirectoryName(sourceFile), "bonus-data.json");
        }

        /// <summary>A configuration in the bonus service's shape; its interval is the one the claims use.</summary>
        private JObject BonusConfig(string key)
        {
            JObject config = _bonusData.BonusConfigs.FirstOrDefault(b => (string)b["key"] == key);
            if (config == null || !_settings.SimpleBonuses.TryGetValue(key, out var timer))
                throw new SeamFault(404, ErrorCodes.NotFound, $"Unknown bonus configuration '{key}'");
            var answer = (JObject)config.DeepClone();
            answer["value"]["interval"] = new JObject { ["absolute"] = false, ["value"] = timer.IntervalMinutes, ["type"] = "minutes" };
            return answer;
        }

        /// <summary>
        /// Collects a timed bonus. When the timer is due: the streak goes on if the claim comes within one
        /// interval of the due time (else starts again at 1), the prize times the streak's multiplier is
        /// credited to the balance, and the timer moves one interval on; ready is true. Before the due
        /// time nothing is credited and ready is false.
        /// </summary>
        private Reply ClaimSimpleBonus(Call c)
        {
            User user = RequireUser(c);
            string type = c.PathParams["type"];
            JObject config = BonusConfig(type);
            TimeSpan interval = TimeSpan.FromMinutes(_settings.SimpleBonuses[type].IntervalMinutes);
            var now = DateTime.UtcNow;
            if (!user.BonusNextTimes.TryGetValue(type, out DateTime next)) user.BonusNextTimes[type] = next = now;
            string streakKey = user.Id + "/" + type;
            _bonusStreaks.TryGetValue(streakKey, out int streak);

            if (now < next)
                return new Reply(200, new JObject { ["currentTime"] = Iso(now), ["nextTime"] = Iso(next), ["ready"] = false, ["streak"] = streak });

            streak = streak > 0 && now - next <= interval ? streak + 1 : 1;
            var multipliers = config["value"]["streakMultipliers"]?.Values<double>().ToList() ?? new List<double>();
            if (multipliers.Count == 0) multipliers.Add(1);
            bool cyclic = (bool?)config["value"]["streakCyclic"] ?? false;
            double multiplier = multipliers[cyclic ? (streak - 1) % multipliers.Count : Math.Min(streak, multipliers.Count) - 1];
            var prize = ((JObject)config["value"]["prizes"]).Properties().First();
            long won = (long)prize.Value;
            long awarded = (long)Math.Round(won * multiplier);

            Credit(user, prize.Name, awarded);
            _bonusStreaks[streakKey] = streak;
            user.BonusNextTimes[type] = next = now + interval;
            return new Reply(200, new JObject
            {
                ["currentTime"] = Iso(now),
                ["nextTime"] = Iso(next),
                ["ready"] = true,
                ["bonusWon"] = won,
                ["awardedType"] = prize.Name,
                ["awardedBonus"] = awarded,
                ["streak"] = streak,
                ["streakMultiplier"] = multiplier
            });
        }

        /// <summary>Claims a gift once per user while it is active, in its dates and not used up; credits its reward.</summary>
        private Reply ClaimGift(Call c)
        {
            User user = RequireUser(c);
            string key = c.PathParams["key"];
            Gift gift = _bonusData.Gifts.FirstOrDefault(g => g.Key == key);
            if (gift == null) throw new SeamFault(404, ErrorCodes.NotFound, $"Unknown gift '{key}'");
            if (!_claimedGifts.TryGetValue(user.Id, out var claimed)) _claimedGifts[user.Id] = claimed = new HashSet<string>();
            var now = DateTime.UtcNow;
            if (claimed.Contains(key)) throw new SeamFault(400, GiftErrorCodes.AlreadyClaimed, "Gift already claimed");
            if (now < gift.Start.ToUniversalTime() || gift.State != "active") throw new SeamFault(400, GiftErrorCodes.NotReady, "Gift not ready");
            if (now > gift.End.ToUniversalTime()) throw new SeamFault(400, GiftErrorCodes.Expired, "Gift expired");
            if (gift.AppliedRewards >= gift.MaxNumberRewards) throw new SeamFault(400, GiftErrorCodes.OutOfGifts, "Out of gifts");

            Credit(user, (string)gift.Reward["type"], (long)gift.Reward["amount"]);
            gift.AppliedRewards++;
            claimed.Add(key);
            return new Reply(200, new JObject { ["key"] = key, ["reward"] = gift.Reward.DeepClone() });
        }

        /// <summary>A page of the gifts (limit and skip required), in the gift service's search shape.</summary>
        private Reply SearchGifts(Call c)
        {
            if (!c.Query.TryGetValue("limit", out string l) || !int.TryParse(l, out int limit) || limit < 0
                || !c.Query.TryGetValue("skip", out string s) || !int.TryParse(s, out int skip) || skip < 0)
                throw new SeamFault(400, ErrorCodes.BadRequest, "limit and skip must be whole numbers");
            var page = _bonusData.Gifts.Skip(skip).Take(limit).Select(g => new JObject
            {
                ["_id"] = g.Id, ["key"] = g.Key, ["name"] = g.Name, ["reward"] = g.Reward.DeepClone(),
                ["maxNumberRewards"] = g.MaxNumberRewards, ["appliedRewards"] = g.AppliedRewards, ["state"] = g.State,
                ["start"] = Iso(g.Start), ["end"] = Iso(g.End)
            }).ToList();
            return new Reply(200, new JObject
            {
                ["skip"] = skip, ["limit"] = limit, ["count"] = page.Count, ["total"] = _bonusData.Gifts.Count, ["data"] = new JArray(page)
            });
        }

        /// <summary>Adds to a user's balance of one type, as a balance adjustment does.</summary>
        private static void Credit(User user, string balanceType, long amount)
        {
            Balance balance = BalanceOf(user, balanceType);
            balance.Value += amount;
            balance.Version++;
            balance.Updated = DateTime.UtcNow;
        }
    }
}
