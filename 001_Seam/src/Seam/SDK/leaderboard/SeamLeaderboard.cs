/*
 * Declares the leaderboard operations a client can call: creating, reading, updating, deleting and
 * searching leaderboard configurations, fetching ranks and adding a user's score. Each method
 * returns void and hands its outcome to an optional callback typed to that operation's result,
 * which defaults to null. Most operations come as a pair of overloads, one taking an extra
 * dictionary of string query parameters and one without it. Path objects carry what picks out a
 * single configuration, and the rank and score calls also take a session token string.
 */
using System;
using System.Collections.Generic;

using Zenject;
using UnityEngine;
using UnityEngine.Events;
using Between.Seam.SDK.Information;
using Between.Seam.SDK.RestClient.InformationPath;
using Seam.SDK.RestClient.InformationPath;
using Seam.SDK.leaderboard.Model;
using Seam.SDK.leaderboard.Path;
using Seam.SDK.leaderboard.Result;

namespace Seam.SDK.leaderboard {
  public interface SeamLeaderboard {

    void createLeaderboardConf(LeaderBoardV1ConfModel leaderBoardV1ConfModel,  Dictionary<string,string> queryParams ,System.Action<CreateLeaderboardConfResult> callback = null);

    void createLeaderboardConf(LeaderBoardV1ConfModel leaderBoardV1ConfModel, System.Action<CreateLeaderboardConfResult> callback = null);


    void getLeaderboardConf(GetLeaderboardConfPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<GetLeaderboardConfResult> callback = null);

    void getLeaderboardConf(GetLeaderboardConfPathObject pathParams, System.Action<GetLeaderboardConfResult> callback = null);


    void updateLeaderboardConf(LeaderBoardV1ConfModel leaderBoardV1ConfModel, UpdateLeaderboardConfPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<UpdateLeaderboardConfResult> callback = null);

    void updateLeaderboardConf(LeaderBoardV1ConfModel leaderBoardV1ConfModel, UpdateLeaderboardConfPathObject pathParams, System.Action<UpdateLeaderboardConfResult> callback = null);


    void deleteLeaderboardConf(DeleteLeaderboardConfPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<DeleteLeaderboardConfResult> callback = null);

    void deleteLeaderboardConf(DeleteLeaderboardConfPathObject pathParams, System.Action<DeleteLeaderboardConfResult> callback = null);


    /// <summary>
    /// Search takes no path object or body, so any filter can reach it only through the query
    /// dictionary, and it has no overload without that dictionary.
    /// </summary>
    void searchLeaderboardConf( Dictionary<string,string> queryParams ,System.Action<SearchLeaderboardConfResult> callback = null);

    /// <summary>
    /// getRanks has no overload without the query dictionary, so a caller must pass one alongside
    /// the path object and session token.
    /// </summary>
    void getRanks(GetRanksPathObject pathParams, System.String sessionToken,  Dictionary<string,string> queryParams ,System.Action<GetRanksResult> callback = null);

    void addUserScore(LeaderBoardV1UserScoresModel leaderBoardV1UserScoresModel, System.String sessionToken,  Dictionary<string,string> queryParams ,System.Action<AddUserScoreResult> callback = null);

    /// <summary>
    /// Both addUserScore overloads require the session token, unlike the configuration calls above,
    /// which take none.
    /// </summary>
    void addUserScore(LeaderBoardV1UserScoresModel leaderBoardV1UserScoresModel, System.String sessionToken, System.Action<AddUserScoreResult> callback = null);

  }
}
