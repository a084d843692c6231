/*
 * Holds one fetched snapshot of the event. It has the id, the player's trophy tier and plus flag,
 * the ranked users, the reward brackets, the total reward pool, whether results are pending and a
 * status string. All values are set once in the constructor, and the lists are kept as passed in.
 */
using System.Collections.Generic;

namespace Raltero.Modules.WinnersRush
{
    public class WinnersRushDataModel : IWinnersRushDataModel
    {
        public string Id { get; }

        public TrophyTier TrophyTier { get; }

        public bool TrophyPlus { get; }

        public List<RankedUserDataModel> RankedUsers { get; }

        public List<RewardInfoDataModel> Rewards { get; }

        public long TotalRewards { get; }
        
        public bool ResultsPending { get; }
        
        public string Status { get; }

        public WinnersRushDataModel(string id, TrophyTier trophyTier, bool trophyPlus, List<RankedUserDataModel> rankedUsers, List<RewardInfoDataModel> rewards, long totalRewards, bool resultsPending, string status)
        {
            Id = id;
            TrophyTier = trophyTier;
            TrophyPlus = trophyPlus;
            RankedUsers = rankedUsers;
            Rewards = rewards;
            TotalRewards = totalRewards;
            ResultsPending = resultsPending;
            Status = status;
        }

    }
}
