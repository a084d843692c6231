/*
 * Declares the Winners Rush service. It holds the last fetched data with an update event, current
 * and end times, configuration and results. It also creates widgets, starts periodic fetching,
 * collects results, takes bet and winnings contributions, controls simulation and sends analytics
 * signals carrying the time left. Results and collection report back through callbacks rather than
 * return values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Modules.WinnersRush {
  public interface IWinnersRushService {
    event Action<IWinnersRushDataModel> OnDataUpdate;
    DateTime CurrentTime { get; }
    DateTime EndTime { get; }
    IWinnersRushDataModel LastFetchedData { get; }
    WinnersRushConfiguration WinnersRushConfiguration { get; }
    List<IResultDataModel> CurrentResults { get; }
    string FirstWinnersRushId { get; }
    void CreateNewWidget(ScreenOrientation screenOrientation, Action callback = null);

    void StartFetchInterval();

    event Action OnResultsShown;

    event Action OnPopupClosed;

    bool IsFTUE { get; }
    
    void TriggerPopupClosedEvent();

    void ResultsShown();
    
    /// <summary>
    /// Results arrive through the callback only, and errorCallback defaults to null.
    /// </summary>
    void GetResults(Action<List<IResultDataModel>> callback, Action errorCallback = null);
    bool AreTheLastResultsNew { get; }
    void CollectResult(string resultId, Action callback, Action error);
    void ContributeGameBet(long betAmount);
    void ContributeGameWinnings(long winnings);
    void Contribute(long value, Action callback = null);
    void StartSimulation();
    void StopSimulation();

    int GetTierChange();

    bool IsActive { get; }
    void SendDisplayedAnalyticSignal(string tab, long timeLeft);
    void SendScreenChangedSignal(long timeLeft);
    void SendScreenShownSignal(string tab, long timeLeft);
    void SendClosedSignal(long timeLeft);
  }
}
