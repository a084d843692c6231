/*
 * Read-only snapshot of a Winners Rush competition: trophy tier and plus flag, ranked users,
 * rewards, total rewards, a pending-results flag and a status string.
 */
using System.Collections.Generic;

namespace Raltero.Modules.WinnersRush {
  public interface IWinnersRushDataModel {
    string Id { get; }
    TrophyTier TrophyTier { get; }
    bool TrophyPlus { get; }
    List<RankedUserDataModel> RankedUsers { get; }
    List<RewardInfoDataModel> Rewards { get; }
    long TotalRewards { get; }
    bool ResultsPending { get; }
    string Status { get; }
  }
}
