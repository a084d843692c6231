using System.Collections.Generic;

namespace Raltero.Modules.WinnersRush {
  /// <summary>
  /// Passive view. The presenter pushes all data into it and sets State.
  /// </summary>
  public interface IWinnersRushView {
    void UpdateUsersInfo(List<RankedUserDataModel> users);

    void UpdateRewardsInfo(List<RewardInfoDataModel> rewards);

    /// <summary>
    /// showIcon controls whether the new-results notification icon appears next to the results.
    /// </summary>
    void UpdateResultsInfo(List<IResultDataModel> results, bool showIcon);

    void SetTier(TrophyTier tier, bool plus);

    /// <summary>
    /// Value is in the same currency units as IWinnersRushDataModel.TotalRewards.
    /// </summary>
    void SetRewardPool(long newValue);

    /// <summary>
    /// We need to show "Starting soon..." when time runs out but we still don't know if the new Winners Rush competition has started.
    /// See initialization routine in WinnersRushModule.
    /// </summary>
    void SetCountdown(long msLeft);

    /// <summary>
    /// Chooses which panel is visible. StartingSoon covers the gap between the end of the countdown
    /// and confirmation of the next competition.
    /// </summary>
    ViewState State { get; set; }

    void HideNotificationIcons();
  }
  
  public enum RankIcon {
    None,
    Up,
    Down
  }

  /// <summary>
  /// Unknown is the default value 0, which an uninitialized or unparsed tier falls back to.
  /// </summary>
  public enum TrophyTier {
    Unknown,
    Bronze,
    Silver,
    Gold,
    Platinum
  }

  /// <summary>
  /// Init is the default value 0, the state a view has before the first data arrives.
  /// </summary>
  public enum ViewState {
    Init,
    Loading,
    StartingSoon,
    Ranking
  }
}
