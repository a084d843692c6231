/*
 * Publishes one analytics event per completed spin, subscribing to the spin-result signal in Init
 * and unsubscribing in Dispose. Results flagged as tumbling are skipped, so a tumble sequence
 * reports once, on its final result. Each event carries the bet, the win, the spin type, the
 * big-win type and whether free spins were triggered.
 */
using System;
using Raltero.Modules.Games;
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Autoplay;
using Raltero.Slots.GameStates;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Zenject;

namespace Raltero.Slots.Services.SpinService {
  public class SpinResultAnalyticsHandler : IDisposable {
    PublishSpinEvent _publishSpinEvent;
    IBetModel _betModel;
    IAutoSpinModel _autoSpinModel;
    
    CalculateMetricsBigWinType _calculateMetricsBigWinType;
    DiContainer _resolver;
    SpinResultReceivedSignal _spinResultReceivedSignal;
    IWinDataProvider _winDataProvider;
    
    [Inject]
    public void Init(SpinResultReceivedSignal spinResultReceivedSignal, PublishSpinEvent publishSpinEvent, IBetModel betModel, IAutoSpinModel autoSpinModel,
      CalculateMetricsBigWinType calculateMetricsBigWinType, DiContainer resolver, IWinDataProvider winDataProvider) {
      _betModel = betModel;
      _publishSpinEvent = publishSpinEvent;
      _autoSpinModel = autoSpinModel;
      _spinResultReceivedSignal = spinResultReceivedSignal;
      // Because the handler is subscribed here, Init must run before any result is fired, and
      // Dispose must follow to release it.
      _spinResultReceivedSignal.Event += OnSpinResultReceived;
      _calculateMetricsBigWinType = calculateMetricsBigWinType;
      _resolver = resolver;
      _winDataProvider = winDataProvider;
    }

    void OnSpinResultReceived(SpinResultVO spinResult) {
      if (spinResult.TumblingOccurs) {
        return;
      }
      
      GameSpinType gameSpinType = GetGameSpinType(spinResult);
      BigWinType bigWinType = _calculateMetricsBigWinType(spinResult.WinData, _betModel, _resolver);
      bool triggersFreeSpins = GetTriggersFreeSpins(spinResult);
      long winValue = 0;
      // Need to make sure analytics for tumbling win include the tumbling wins as well as the win that triggered
      // the tumble in the first place.
      if (_winDataProvider.AnalyticsAccumulatedTumblingWin == 0) {
        winValue = spinResult.WinData.TotalWin;
      }
      else {
        winValue = _winDataProvider.AnalyticsAccumulatedTumblingWin;
        _winDataProvider.ResetAnalyticsAccumulatedTumblingWin(); // We only want to consume this once
      }
      _publishSpinEvent(_betModel.CurrentTotalBet, winValue, gameSpinType, bigWinType, triggersFreeSpins);
    }

    bool GetTriggersFreeSpins(SpinResultVO spinResult) {
      // Only a base game result whose next state is free spins counts as a trigger.
      if (spinResult.GameState == GameModeEnum.BASEGAME.ToString()) {
        return spinResult.NextGameState == GameModeEnum.FREESPINS.ToString();
      }

      return false;
    }

    bool GetTriggersReSpins(SpinResultVO spinResult) {
      if (spinResult.GameState == GameModeEnum.BASEGAME.ToString()) {
        return spinResult.NextGameState == GameModeEnum.RESPINS.ToString();
      }

      return false;
    }

    /// <summary>
    /// State checks come before the autoplay check, so an automatic spin inside free spins or
    /// respins reports Free.
    /// </summary>
    GameSpinType GetGameSpinType(SpinResultVO spinResult) {
      // currently freespins and respins are labeled as GameSpinType.Free
      if (spinResult.GameState == GameModeEnum.FREESPINS.ToString()) {
        return GameSpinType.Free;
      }

      if (spinResult.GameState == GameModeEnum.RESPINS.ToString()) {
        return GameSpinType.Free;
      }

      if (_autoSpinModel.IsAutoSpins) {
        return GameSpinType.Auto;
      }

      return GameSpinType.User;
    }

    public void Dispose() {
      _spinResultReceivedSignal.Event -= OnSpinResultReceived;
    }
  }
}
