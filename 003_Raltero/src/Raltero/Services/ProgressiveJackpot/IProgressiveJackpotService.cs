using System;
using System.Collections.Generic;
using Frame.FeatureConfig;
using Raltero.ICM.SDK.network;
using Seam.SDK.slots.Model;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Raltero.Services.ProgressiveJackpot {
  /// <summary>
  /// Progressive jackpot configuration, status, eligibility and claims, keyed by game id and tier.
  /// </summary>
  public interface IProgressiveJackpotService : IFeatureModel {
    
    /// <summary>
    /// Both the configuration and status getters deliver their result only through the callback.
    /// </summary>
    void GetJackpotConfiguration(string GameID, Action<ProgressiveJackpotConfigModel> obtainedConfigurationCallback);
    void GetJackpotStatus(string GameID, Action<ProgressiveJackpotStatusModel> obtainedStatusCallback);
    /// <summary>
    /// tierStartDate should come from GetJackpotInitializationDate, so the claim matches the tier's
    /// current cycle.
    /// </summary>
    void ClaimJackpot(string gameID, string tier, DateTime tierStartDate, 
      Dictionary<String, object> claimData,
      Action<ClaimProgressiveJackpotResultModel> claimResultCallback, Action onClaimFailCallback);
    
    
    /// <summary>
    /// Time left to warn the player something is amiss with the jackpot service
    /// </summary>
    int WarningTimeout { get; }
    /// <summary>
    /// Time left to mark the service as unavailable
    /// </summary>
    int StopTimeout { get; }
    /// <summary>
    /// True if the service is unavailable
    /// </summary>
    bool IsServiceDown { get; }

    /// <summary>
    /// Overload for callers that only need to know success or failure. The configuration stays
    /// inside the service.
    /// </summary>
    void GetJackpotConfiguration(string gameID, Action onConfigurationSuccess, Action onConfigurationFailed);
    /// <summary>
    /// Checks if a Progressive Jackpot can be fetched
    /// </summary>
    /// <param name="gameID">The game to check</param>
    /// <returns>true if there are any jackpots available to claim/confiburation has no errors</returns>
    bool IsJackpotAvailable(string gameID);

    /// <summary>
    /// Compares the results of the spin with hits to see if jackpot is triggered.
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="onEndProcessing"></param>
    /// <param name="onProcessingFailed"></param>
    void ProcessSlotsJackpot(string gameID, SlotsV1SpinResponseModel spinData, long tokensBet, Action<SlotsV1SpinResponseModel>onEndProcessing, Action onProcessingFailed);

    /// <summary>
    /// Compares the results of the spin with hits to see if jackpot is triggered.
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="highestBingoOnCard">Looks for the highest bingo don any card </param>
    /// <param name="gameSessionCount">Looks for the session count to make sue all of the rooms are on the same game</param>
    /// <param name="jackpotTier">Tier to be awarded</param>
    /// <param name="onClaimSuccess"></param>
    /// <param name="onClaimFailed"></param>
    void ClaimBingoJackpot(string gameID, int HighestBingoOnCard, int GameSessionCount, string jackpotTier, Action<ProgressiveJackpotBingoAwardModel> onClaimSuccess, Action onClaimFailed);
    /// <summary>
    /// Compares the results of the spin with hits to see if jackpot is triggered.
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="jackpotTier">Tier to be awarded</param>
    /// <param name="onClaimSuccess"></param>
    /// <param name="onClaimFailed"></param>
    void ClaimMMJackpot(string gameID, string jackpotTier, bool rigged, Action<long> onClaimSuccess, Action onClaimFailed);

    /// <summary>
    /// Tier names returned here are the tier keys used by the other per-tier methods.
    /// </summary>
    IList<string> GetJackpotTiers(string gameID);
    /// <summary>
    /// Gets the minimum non-0 value of this jackpot
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="tier"></param>
    /// <returns></returns>
    long GetJackpotBaseValue(string gameID, string tier);
    /// <summary>
    /// Returns the current (raw) value of a progressive jackpot, this is the value used for comparing jackpot hit conditions.
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="tier"></param>
    /// <returns></returns>
    long GetJackpotValue(string gameID, string tier);
    /// <summary>
    /// Obtains the minimum bet needed for the jackpot at this tier
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="tier"></param>
    /// <returns></returns>
    long GetMinimumBet(string gameID, string tier);
    /// <summary>
    /// Returns the date (or NotificationTime) the jackpot timer was initialized so we can submit it
    /// when claiming jackpots
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="tier"></param>
    /// <returns></returns>
    DateTime GetJackpotInitializationDate(string gameID, string tier);
    /// <summary>
    /// Sets the bet of the service AND all active jackpot configurations. Used when there are no progressive jackpots in all game cases.
    /// </summary>
    /// <param name="bet"></param>
    void SetBet(long bet);
    /// <summary>
    /// Sets the bet of the jackpot specified.
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="bet"></param>
    void SetBet(string gameID, long bet);

    /// <summary>
    /// Returns true if the betting is higher that the required Jackpot bet
    /// </summary>
    /// <returns></returns>
    bool IsElegible(string gameID, string tier);
    /// <summary>
    /// Clears data not needed after we leave the game. Keeps Configuration intact.
    /// </summary>
    /// <param name="gameID"></param>
    void ReleaseJackpotData(string gameID);

    /// <summary>
    /// Returns the rate at which the jackpot is increased won
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="tier"></param>
    /// <returns></returns>
    double GetIncrement(string gameID, string tier);
    /// <summary>
    /// Releases data on all jackpots.
    /// </summary>
    void ReleaseAllJackpots();
  }
}
