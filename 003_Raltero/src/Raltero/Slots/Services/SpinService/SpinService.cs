/*
 * Fetches spin results from the server in batches and hands them out one per RequestSpin call. A
 * response is parsed into a game session whose result list acts as a queue. Each dispatch takes
 * the first result, stores it as current, removes it from the list and fires the result signal. A
 * request goes to the network only when no session exists or the queue is empty.
 */
using Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage;
using Raltero.Modules.Games;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Messages;
using Raltero.Slots.Services.SpinService.Parsers;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Services.NetworkServices;
using Raltero.Slots.Utils.Json;
using Seam.SDK.Utils.Json;
using System.Collections.Generic;
using Raltero.Slots.Services.SpinService.Interfaces;
using Raltero.GameIntegration.MessageBus.GameToAppMessages;
using Zenject;

namespace Raltero.Slots.Services.SpinService {
  public class SpinService : ISpinService, IHigh5SpinResult {
    private readonly IGameSpinRequestService _spinRequestService;
    private readonly RemoteConfigVO _config;

    private readonly GameProvider _gameProvider;

    private readonly ISpinResultParser _spinResultParser;
    private readonly SpinResultReceivedSignal _spinResultReceivedSignalTrigger;

    private GameSessionVO _currentGameSession;

    private IBalanceModel _balanceModel;

    private SpinResultVO _currentSpinResult;
    private SignalBus _signalBus;

    public SpinService(
      IGameSpinRequestService spinRequestService,
      RemoteConfigVO config,
      ISpinResultParser spinResultParser,
      GameProvider gameProvider,
      SpinResultReceivedSignal spinResultReceivedSignalTrigger,
      IBalanceModel balanceModel, // for removing bet amount or freespin balances
      [InjectOptional] SignalBus signalBus = null) {
      _spinRequestService = spinRequestService;
      _config = config;
      _gameProvider = gameProvider;
      _spinResultReceivedSignalTrigger = spinResultReceivedSignalTrigger;
      _spinResultParser = spinResultParser;
      _balanceModel = balanceModel;
      _signalBus = signalBus;
    }

    /// <summary>
    /// Needs a session, and the field stays null until the first response is parsed.
    /// </summary>
    public int SpinRecordsLeft => _currentGameSession.SpinResults.Count;

    public void RequestSpin(int coinValue, int basebet, int bonusChoice = -1) {
      if (_currentGameSession == null || _currentGameSession.SpinResults.Count == 0) {
        SpinRequestMessage messageDto =
          new SpinMessageFactory().Build(_gameProvider, _config, coinValue, basebet, bonusChoice);
        _spinRequestService.RequestSpin(messageDto, delegate(Dictionary<string, object> data) {
          // With a forced local spin the server response is ignored and the stored JSON is parsed
          // instead.
          if (_config.IsLocalSpinForced) {
            Dictionary<string, object> localSpin =
              JsonHelpers.AutoDeserialize<Dictionary<string, object>>(_config.LocalSpinData);
            _currentGameSession = _spinResultParser.Parse(localSpin);
            DispatchNextSpinResult();
          } else {
            _currentGameSession = _spinResultParser.Parse(data);
            DispatchNextSpinResult();
          }
        });
          // Runs after the request call, outside the callback, and only on the network path, so
          // queued results deduct nothing. Example: a coinValue of 5 and a basebet of 20 deduct
          // 100 tokens.
          _balanceModel.AddToBalance(-(coinValue * basebet), Raltero.Services.NetworkServices.BalanceType.token);
      } else {
        DispatchNextSpinResult();
      }
    }

    /// <summary>
    /// Emptying the queue makes the next RequestSpin go to the network.
    /// </summary>
    public void ClearSpinResultCache() {
      if (_currentGameSession != null) {
        _currentGameSession.SpinResults.Clear();
      }
    }
    
    public GameSessionVO GetCurrentGameSession() {
      return _currentGameSession;
    }

    private void DispatchNextSpinResult() {
      // Reads index 0, so the queue must hold at least one result at this point.
      SpinResultVO result = _currentGameSession.SpinResults[0];
      _currentSpinResult = result;
      _currentGameSession.SpinResults.Remove(result);
      _spinResultReceivedSignalTrigger.Fire(result);
    }

    public SpinRecord GetCurrentHigh5SpinRecord() {
      // Null until the first result has been dispatched.
      if (_currentSpinResult == null) {
        return null;
      }
      return _currentSpinResult.High5SpinRecord;
    }
  }
}
