// Stand-in for the Seam game backend (ads service): reward ids handed out per rewarded-video placement, each credited once when claimed.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        private sealed class AdsData
        {
            [JsonProperty("placements")] public Dictionary<string, AdReward> Placements = new Dictionary<string, AdReward>();
            [JsonProperty("featureConfig")] public JObject FeatureConfig = new JObject();
        }

        private sealed class AdReward
        {
            [JsonProperty("balanceType")] public string BalanceType;
            [JsonProperty("amount")] public long Amount;
        }

        private sealed class RewardId
        {
            public string UserId;
            public string Placement;
            public bool Claimed;
        }

        private AdsData _adsData;
        private readonly Dictionary<string, RewardId> _rewardIds = new Dictionary<string, RewardId>();

        partial void RegisterAdsRoutes()
        {
            _adsData = JsonConvert.DeserializeObject<AdsData>(File.ReadAllText(SeamServerSettings.FindDataFile("ads-data.json")));
            foreach (var entry in _adsData.FeatureConfig)
                if (!_settings.FeatureConfig.ContainsKey(entry.Key)) _settings.FeatureConfig[entry.Key] = entry.Value.DeepClone();

            Map("POST", "/ads/v1/reward/request/{id}", RequestRewardId);
            Map("POST", "/ads/v1/reward/claim/{id}", ClaimAdReward);
        }

        /// <summary>A new reward id for the session user and the placement in the path; the answer is the id as a JSON string.</summary>
        private Reply RequestRewardId(Call c)
        {
            User user = RequireUser(c);
            string placement = c.PathParams["id"];
            if (!_adsData.Placements.ContainsKey(placement))
                throw new SeamFault(404, ErrorCodes.NotFound, $"Unknown placement '{placement}'");
            string id = NewId(24);
            _rewardIds[id] = new RewardId { UserId = user.Id, Placement = placement };
            return new Reply(200, id);
        }

        /// <summary>Credits the placement's reward for a reward id of the session user the first time; the answer is the amount credited (0 once spent).</summary>
        private Reply ClaimAdReward(Call c)
        {
            User user = RequireUser(c);
            if (!_rewardIds.TryGetValue(c.PathParams["id"], out RewardId reward) || reward.UserId != user.Id)
                throw new SeamFault(404, ErrorCodes.NotFound, "Unknown reward id");
            if (reward.Claimed) return new Reply(200, 0);
            reward.Claimed = true;
            AdReward prize = _adsData.Placements[reward.Placement];
            Balance balance = BalanceOf(user, prize.BalanceType);
            balance.Value += prize.Amount;
            balance.Version++;
            balance.Updated = DateTime.UtcNow;
            return new Reply(200, prize.Amount);
        }
    }
}
