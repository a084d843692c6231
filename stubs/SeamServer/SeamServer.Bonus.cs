// Stand-in for the Seam game backend (bonus, gift and jackpot services): timed bonus claims with streaks, bonus configurations, gift claims and search, jackpot configuration, status and claims.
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
            [JsonProperty("featureConfig")] public JObject FeatureConfig = new JObject();
            [JsonProperty("progressions")] public Dictionary<string, SeamServerSettings.Progression> Progressions = new Dictionary<string, SeamServerSettings.Progression>();
            [JsonProperty("jackpots")] public List<JObject> Jackpots = new List<JObject>();
            [JsonProperty("freeMedallions")] public JArray FreeMedallions = new JArray();
        }

        /// <summary>One jackpot tier's pot as the server keeps it.</summary>
        private sealed class JackpotPot
        {
            public JObject Config;
            public long Amount;
            public DateTime StartDate;
            public JObject Winner;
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
        /// <summary>"gameId/tier" -> that tier's pot.</summary>
        private readonly Dictionary<string, JackpotPot> _jackpotPots = new Dictionary<string, JackpotPot>();

        partial void RegisterBonusRoutes()
        {
            _bonusData = JsonConvert.DeserializeObject<BonusData>(File.ReadAllText(SeamServerSettings.FindDataFile("bonus-data.json")));
            // Each configured timed bonus gets a timer (new users may collect at once) unless server-data.json already sets one.
            foreach (JObject config in _bonusData.BonusConfigs)
            {
                string key = (string)config["key"];
                if (!_settings.SimpleBonuses.ContainsKey(key))
                    _settings.SimpleBonuses[key] = new SeamServerSettings.SimpleBonus { IntervalMinutes = (double?)config["value"]?["interval"]?["value"] ?? 60, ReadyAtStart = true };
            }

            // The bonus features' switches and the machine's progression, unless server-data.json already sets them.
            foreach (var feature in _bonusData.FeatureConfig.Properties())
                if (_settings.FeatureConfig[feature.Name] == null) _settings.FeatureConfig[feature.Name] = feature.Value;
            if (_settings.FeatureConfig["freeMedallions.config"] == null)
                _settings.FeatureConfig["freeMedallions.config"] = new JArray(_bonusData.FreeMedallions.Select(m => new JObject
                    { ["location"] = m["location"], ["date"] = Iso(DateTime.UtcNow.Date), ["giftId"] = m["giftId"] })).ToString(Formatting.None);
            foreach (var progression in _bonusData.Progressions)
                if (!_settings.Progressions.ContainsKey(progression.Key)) _settings.Progressions[progression.Key] = progression.Value;
            foreach (JObject game in _bonusData.Jackpots)
                foreach (JObject tier in game["tiers"])
                    _jackpotPots[(string)game["gameId"] + "/" + (string)tier["tier"]] = new JackpotPot { Config = tier, Amount = (long)tier["seed"], StartDate = DateTime.UtcNow };

            Map("POST", "/bonus/v1/simpleoption/{type}", ClaimSimpleBonus);
            Map("GET", "/bonus/v1/configuration/{key}", c => new Reply(200, BonusConfig(c.PathParams["key"])));
            Map("GET", "/gift/v1/claim/{key}", ClaimGift);
            Map("GET", "/gift/v1/search", SearchGifts);
            Map("GET", "/jackpots/v1/config/{gameId}", c => { RequireUser(c); return new Reply(200, JackpotGame(c.PathParams["gameId"], JackpotConfigTier)); });
            Map("GET", "/jackpots/v1/status/{gameId}", c => { RequireUser(c); return new Reply(200, JackpotGame(c.PathParams["gameId"], JackpotStatusTier)); });
            Map("POST", "/jackpots/v1/claim/{gameId}/{tier}", ClaimJackpot);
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

        /// <summary>A game's jackpot in the jackpot service's shape ({_id, gameId, tiers}), one entry per tier.</summary>
        private JObject JackpotGame(string gameId, Func<JackpotPot, JObject> tierShape)
        {
            JObject game = _bonusData.Jackpots.FirstOrDefault(g => (string)g["gameId"] == gameId);
            if (game == null) throw new SeamFault(404, ErrorCodes.NotFound, $"No jackpot for game '{gameId}'");
            var tiers = new JArray(game["tiers"].Select(t => tierShape(_jackpotPots[gameId + "/" + (string)t["tier"]])));
            return new JObject { ["_id"] = "jackpot-" + gameId, ["gameId"] = gameId, ["tiers"] = tiers };
        }

        private static JObject JackpotConfigTier(JackpotPot pot)
        {
            var tier = (JObject)pot.Config.DeepClone();
            tier["amount"] = pot.Amount;
            tier["startDate"] = Iso(pot.StartDate);
            tier["currentDate"] = Iso(DateTime.UtcNow);
            tier["qualified"] ??= new JObject();
            return tier;
        }

        private static JObject JackpotStatusTier(JackpotPot pot) => new JObject
        {
            ["tier"] = pot.Config["tier"], ["amount"] = pot.Amount, ["startDate"] = Iso(pot.StartDate),
            ["currentDate"] = Iso(DateTime.UtcNow), ["winner"] = pot.Winner?.DeepClone()
        };

        /// <summary>
        /// Claims a tier's pot: approved when the claim names the pot's current start date (no one won it since the
        /// client read it); the pot is credited in tokens, the winner recorded and the pot starts again at its seed.
        /// A claim naming an older pot is answered not approved and credits nothing. A claim from a slot spin (its session
        /// under data.data) has the pot replace the qualifying line's win, which the spin already paid: that much less is credited.
        /// </summary>
        private Reply ClaimJackpot(Call c)
        {
            User user = RequireUser(c);
            string gameId = c.PathParams["gameId"], tierName = c.PathParams["tier"];
            if (!_jackpotPots.TryGetValue(gameId + "/" + tierName, out JackpotPot pot))
                throw new SeamFault(404, ErrorCodes.NotFound, $"No jackpot tier '{tierName}' for game '{gameId}'");
            DateTime? claimedStart = (DateTime?)c.Json()["startDate"];
            if (claimedStart == null) throw new SeamFault(400, ErrorCodes.BadRequest, "startDate is required");
            var now = DateTime.UtcNow;
            bool approved = Math.Abs((claimedStart.Value.ToUniversalTime() - pot.StartDate).TotalSeconds) < 1;
            long amount = approved ? pot.Amount : 0;
            var answer = new JObject
            {
                ["_id"] = "claim-" + Guid.NewGuid().ToString("N"), ["gameId"] = gameId, ["tier"] = tierName, ["amount"] = amount,
                ["startDate"] = Iso(pot.StartDate), ["approved"] = approved, ["locked"] = false
            };
            if (approved)
            {
                var qualified = pot.Config["qualified"];
                var line = c.Json()["data"]?["data"]?["results"]?[0]?["winData"]?["winPatterns"]?.FirstOrDefault(p =>
                    (string)p["symbol"] == (string)qualified?["symbol"] && p["winCoords"].Count() == ((int?)qualified?["size"] ?? -1));
                Credit(user, "token", amount - ((long?)line?["winAmount"] ?? 0));
                pot.Winner = new JObject { ["name"] = (string)user.Profile["name"] ?? user.Id, ["amountWon"] = amount, ["winDate"] = Iso(now) };
                pot.Amount = (long)pot.Config["seed"];
                pot.StartDate = now;
            }
            answer["nextDate"] = Iso(pot.StartDate);
            return new Reply(200, answer);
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
