/*
 * Declares the reward operations a client can call: creating, reading, updating, searching,
 * validating and deleting rewards, assigning and de-assigning them, claiming them, and reading or
 * updating a user's rewards. Each method returns void and hands its outcome to an optional
 * callback typed to that operation's result, defaulting to null. Most operations come with and
 * without a dictionary of string query parameters. Path objects pick out a single record, and
 * claimRewards and getUserRewards are the calls that take a session token.
 */
using System;
using System.Collections.Generic;

using Zenject;
using UnityEngine;
using UnityEngine.Events;
using Between.Seam.SDK.Information;
using Between.Seam.SDK.RestClient.InformationPath;
using Seam.SDK.RestClient.InformationPath;
using Seam.SDK.rewards.Model;
using Seam.SDK.rewards.Path;
using Seam.SDK.rewards.Result;

namespace Seam.SDK.rewards {
  public interface SeamRewards {

    /// <summary>
    /// createReward, updateReward and validateReward all take RewardsV1RewardModel, so a payload
    /// built for one fits the other two.
    /// </summary>
    void createReward(RewardsV1RewardModel rewardsV1RewardModel,  Dictionary<string,string> queryParams ,System.Action<CreateRewardResult> callback = null);

    void createReward(RewardsV1RewardModel rewardsV1RewardModel, System.Action<CreateRewardResult> callback = null);


    void getReward(GetRewardPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<GetRewardResult> callback = null);

    void getReward(GetRewardPathObject pathParams, System.Action<GetRewardResult> callback = null);


    void updateReward(RewardsV1RewardModel rewardsV1RewardModel, UpdateRewardPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<UpdateRewardResult> callback = null);

    void updateReward(RewardsV1RewardModel rewardsV1RewardModel, UpdateRewardPathObject pathParams, System.Action<UpdateRewardResult> callback = null);

    /// <summary>
    /// searchReward exists only in the dictionary form, so its filters come only through the query
    /// parameters.
    /// </summary>
    void searchReward( Dictionary<string,string> queryParams ,System.Action<SearchRewardResult> callback = null);

    void deleteReward(DeleteRewardPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<DeleteRewardResult> callback = null);

    void deleteReward(DeleteRewardPathObject pathParams, System.Action<DeleteRewardResult> callback = null);

    /// <summary>
    /// Validation sends the same RewardsV1RewardModel used to create or update a reward.
    /// </summary>
    void validateReward(RewardsV1RewardModel rewardsV1RewardModel,  Dictionary<string,string> queryParams ,System.Action<ValidateRewardResult> callback = null);

    void validateReward(RewardsV1RewardModel rewardsV1RewardModel, System.Action<ValidateRewardResult> callback = null);

    /// <summary>
    /// Jackpot assignment takes RewardsV1AssignJackPotRewardsModel, a separate type from the
    /// RewardsV1AssignRewardsModel used by assignReward.
    /// </summary>
    void assignJackpotReward(RewardsV1AssignJackPotRewardsModel rewardsV1AssignJackPotRewardsModel,  Dictionary<string,string> queryParams ,System.Action<AssignJackpotRewardResult> callback = null);

    void assignJackpotReward(RewardsV1AssignJackPotRewardsModel rewardsV1AssignJackPotRewardsModel, System.Action<AssignJackpotRewardResult> callback = null);

    void assignReward(RewardsV1AssignRewardsModel rewardsV1AssignRewardsModel,  Dictionary<string,string> queryParams ,System.Action<AssignRewardResult> callback = null);

    void assignReward(RewardsV1AssignRewardsModel rewardsV1AssignRewardsModel, System.Action<AssignRewardResult> callback = null);

    /// <summary>
    /// De-assigning works from a path object alone, with no body model.
    /// </summary>
    void deassignReward(DeassignRewardPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<DeassignRewardResult> callback = null);

    void deassignReward(DeassignRewardPathObject pathParams, System.Action<DeassignRewardResult> callback = null);

    /// <summary>
    /// Both claimRewards overloads need the query dictionary; they differ only in whether a session
    /// token is passed.
    /// </summary>
    void claimRewards(RewardsV1ClaimRewardsModel rewardsV1ClaimRewardsModel, System.String sessionToken,  Dictionary<string,string> queryParams ,System.Action<ClaimRewardsResult> callback = null);

    void claimRewards(RewardsV1ClaimRewardsModel rewardsV1ClaimRewardsModel,  Dictionary<string,string> queryParams ,System.Action<ClaimRewardsResult> callback = null);

    /// <summary>
    /// A user's reward is updated with RewardsV1UserRewardModel, not the RewardsV1RewardModel used
    /// for reward definitions.
    /// </summary>
    void updateUserReward(RewardsV1UserRewardModel rewardsV1UserRewardModel, UpdateUserRewardPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<UpdateUserRewardResult> callback = null);

    void updateUserReward(RewardsV1UserRewardModel rewardsV1UserRewardModel, UpdateUserRewardPathObject pathParams, System.Action<UpdateUserRewardResult> callback = null);

    /// <summary>
    /// Both getUserRewards overloads require a session token along with the path object.
    /// </summary>
    void getUserRewards(GetUserRewardsPathObject pathParams, System.String sessionToken,  Dictionary<string,string> queryParams ,System.Action<GetUserRewardsResult> callback = null);

    void getUserRewards(GetUserRewardsPathObject pathParams, System.String sessionToken, System.Action<GetUserRewardsResult> callback = null);

    /// <summary>
    /// searchUserRewards, like searchReward, exists only in the dictionary form.
    /// </summary>
    void searchUserRewards( Dictionary<string,string> queryParams ,System.Action<SearchUserRewardsResult> callback = null);

  }
}
