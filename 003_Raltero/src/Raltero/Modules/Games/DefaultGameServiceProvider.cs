/*
 * Wraps the Seam slots client to serve game init and spin requests, and tracks which game ids the
 * backend supports. Each response goes through SEAMTools.ProcessResult with a success handler and
 * a handler that reissues the same request; some calls also pass an error handler that fires
 * signals. Successful spins go through CheckJackpots. It either returns the response data directly
 * or lets the progressive jackpot service process it, which may request a free spin that feeds
 * back into CheckJackpots. Fetching the supported-games list retries every ten seconds on failure
 * through TimeScheduler, keeping one pending timer handle at a time.
 */
using System.Collections.Generic;
using Zenject;
using Frame.Analytics;
using Frame.Authentication;
using Frame.Networking;
using Frame.ScreenManagement;
using Raltero.Services.ProgressiveJackpot;
using Seam.SDK;
using Seam.SDK.slots;
using Seam.SDK.slots.Model;
using Seam.SDK.slots.Path;
using Seam.SDK.slots.Result;
using Raltero.Common.Utils;
using Raltero.GameIntegration.MessageBus.GameToAppMessages;
using Raltero.Modules.Analytics;
using Seam.SDK.Core;
using Modules.Game.Scripts.App;

namespace Raltero.Modules.Games
{
    public class DefaultGameServiceProvider : IGameInitService, IGameSpinRequestService, IGameServiceProvider
    {
        /// <summary>
        /// Delay before retrying a failed games-list fetch. It is added to DateTimeOffset.Now when
        /// the timer is scheduled.
        /// </summary>
        private static readonly double GamesSupportedRetrySeconds = 10;

        private readonly IUserService _userService;
        protected readonly IAuthenticationService _authenticationService;
        protected readonly IGameReconnectDialogService _gameReconnectService;
        private readonly IReconnectDialogService _reconnectService;
        private SeamSlots _seamGameService;
        private readonly IProgressiveJackpotService _jackpotService;
        /// <summary>
        /// Game ids reported by the backend. Entries are only ever added, so an id from an earlier
        /// fetch stays listed even if a later fetch omits it.
        /// </summary>
        private HashSet<string> _supportedGames = new HashSet<string>();
        /// <summary>
        /// Handle to the pending retry timer. It is disposed and cleared at the start of each
        /// fetch.
        /// </summary>
        private System.IDisposable _supportedGamesDelayedCall;
        private readonly TimeScheduler _timeScheduler;
        private SignalBus _signalBus;
        /// <summary>
        /// Both facades return this same instance, so callers holding either one share its state
        /// and the OnSpinResponse event.
        /// </summary>
        public IGameInitService InitService => this;
        public IGameSpinRequestService SpinService => this;

        /// <summary>
        /// Raised with the final spin data together with the callback passed to RequestSpin,
        /// including results that came through a free jackpot spin.
        /// </summary>
        public event System.Action<Dictionary<string, object>> OnSpinResponse;

        public DefaultGameServiceProvider(
            IUserService userService,
            IAuthenticationService authenticationService,
            IGameReconnectDialogService gameReconnectService,
            IReconnectDialogService reconnectService,
            IProgressiveJackpotService jackpotService,
            SignalBus signalBus,
            TimeScheduler timeScheduler,
            Seam.SDK.SeamEnvironment environment,
            SeamOptions options)
        {
            _userService = userService;
            _authenticationService = authenticationService;
            _gameReconnectService = gameReconnectService;
            _reconnectService = reconnectService;
            _jackpotService = jackpotService;

            // The client is built once from the environment's region, stage, endpoint and
            // credentials, and every request reuses it.
            _seamGameService = SeamSlotsClient.Builder().Build(environment.region, environment.stage,
                environment.endPoint,
                environment.appId, environment.appSecret, environment.userSecret, options);
            _signalBus = signalBus;

            _timeScheduler = timeScheduler;
        }

        /// <summary>
        /// Schedules another UpdateSupportedGames call after the retry delay. The same completion
        /// callback is carried along, so it fires once a later attempt succeeds.
        /// </summary>
        private void OnSupportedGameFailure(GamesResult obj, System.Action OnComplete)
        {
            _supportedGamesDelayedCall = _timeScheduler.StartTimer( System.DateTimeOffset.Now.AddSeconds(GamesSupportedRetrySeconds), () => UpdateSupportedGames(OnComplete));
        }

        public void UpdateSupportedGames(System.Action OnComplete = null)
        {
            // Cancels any scheduled retry first, so a direct call replaces the pending one instead
            // of adding a second.
            if (_supportedGamesDelayedCall != null)
            {
                _supportedGamesDelayedCall.Dispose();
                _supportedGamesDelayedCall = null;
            }
            _seamGameService.games(result =>
            {
                SEAMTools.ProcessResult(result, 
                r =>
                {
                    // Ids are merged into the set, so repeats across fetches are ignored.
                    foreach (var game in r.SlotsV1GamesResponseModel)
                    {
                        _supportedGames.Add(game.gameId);
                    }
                    // OnComplete runs only on success. On failure it is handed to the scheduled
                    // retry instead.
                    OnComplete?.Invoke();
                }, r =>
                {
                    OnSupportedGameFailure(r,OnComplete);
                });
            });
        }

        public bool SupportGame(string gameId)
        {
            return _supportedGames.Contains(gameId);
        }

        /// <summary>
        /// Init by game id without a session token. A debug success signal fires before the
        /// request, again on the response, and again after OnInitCompleted; all three share the one
        /// dictionary holding game_name. The error handler fires a debug fail signal with the same
        /// dictionary.
        /// </summary>
        public virtual void RequestInitData(string gameID, System.Action<Dictionary<string, object>> OnInitCompleted)
        {
            var path = new InitPathObject()
            {
                gameId = gameID
            };
            
            var initAnalyticsData = new Dictionary<string, object>();
            initAnalyticsData.Add("game_name", gameID);
            _signalBus.Fire(new DebugSuccessAnalyticSignal(initAnalyticsData));
            _seamGameService.init(path, (result) =>
            {
                _signalBus.Fire(new DebugSuccessAnalyticSignal(initAnalyticsData));
                SEAMTools.ProcessResult(result, _gameReconnectService, (r) =>
                {
                    OnInitCompleted.Invoke(r.SlotsV1InitResponseModel.data);
                    _signalBus.Fire(new DebugSuccessAnalyticSignal(initAnalyticsData));
                }, () =>
                {
                    // Re-enters with the same arguments, so each retry fires the before-request
                    // signal again.
                    RequestInitData(gameID, OnInitCompleted);
                }, null, true, (responseCode, message) =>
                {
                    _signalBus.Fire(new DebugFailAnalyticSignal(initAnalyticsData));
                });
            });
        }

        /// <summary>
        /// Init that sends a feature config key and a context of deviceId and appVersion,
        /// authorised by the current session's token, which is read when the request is built.
        /// </summary>
        public virtual void RequestInitData(string gameID, System.Action<Dictionary<string, object>> OnInitCompleted, string featureConfigKey, string deviceId, string appVersion)
        {
            var path = new InitGamePathObject()
            {
                gameId = gameID
            };

            var model = new SlotsV1InitModel()
            {
                featureConfigKey = featureConfigKey,
                context = new Dictionary<string, object>
                {
                    { "deviceId", deviceId },
                    { "appVersion", appVersion }
                }
            };
            _seamGameService.initGame(model,path, _authenticationService.CurrentSession.SessionToken,
                (result) =>
                {
                    SEAMTools.ProcessResult(result, _gameReconnectService, (r) =>
                    {
                        OnInitCompleted.Invoke(r.SlotsV1InitResponseModel.data);
                    }, () =>
                    {
                        // Rebuilds path and model from the same arguments and reads the session
                        // token again, so the retry uses whatever session is current at that
                        // moment.
                        RequestInitData(gameID, OnInitCompleted, featureConfigKey, deviceId, appVersion);
                    }, null);
                });
        }

        /// <summary>
        /// Builds the request from the message's properties and spins with the session token.
        /// Successful responses go through CheckJackpots; errors fire SpinServiceErrorSignal with
        /// the code and message.
        /// </summary>
        public virtual void RequestSpin(SpinRequestMessage message, System.Action<Dictionary<string, object>> OnSpinResponse)
        {
            var model = CreateSlotsSpinRequestModel(message);
            var spinPathObject = new SpinPathObject()
            {
                gameId = message.GameID
            };
            _seamGameService.spin(model, spinPathObject, _authenticationService.CurrentSession.SessionToken, (result) =>
            {
                SEAMTools.ProcessResult(result, _gameReconnectService, (r) =>
                {
                    // tokensBet is taken from the server response, not the request, and is carried
                    // unchanged into any free jackpot spin.
                    CheckJackpots(message, r.SlotsV1SpinResponseModel, r.SlotsV1SpinResponseModel.tokensBet,
                        (data) =>
                        {
                            // The parameter shadows the event of the same name, so the event is
                            // reached through this. Both receive the same dictionary.
                            OnSpinResponse?.Invoke(data);
                            this.OnSpinResponse?.Invoke(data);
                        });
                }, () =>
                {
                    RequestSpin(message, OnSpinResponse);
                }, null, true, (errorCode, errorMessage) =>
                {
                    _signalBus.Fire(new SpinServiceErrorSignal(errorCode, errorMessage));
                });
            });
        }

        /// <summary>
        /// Requests a free spin when the jackpot service asks for one. It uses the original
        /// message's bet properties, a balanceAdjustment equal to minus the last award (an award of
        /// 500 gives -500) and no forced outcome. Errors are routed through the general reconnect
        /// dialog service, not the game one.
        /// </summary>
        private void RequestFreeJackpotSpin(SpinRequestMessage message, long tokensBet, long lastAward, System.Action<Dictionary<string, object>> OnSpinResponse)
        {
            var slotsV1SpinModel = CreateSlotsSpinRequestModel(message);
            slotsV1SpinModel.balanceAdjustment = -lastAward;
            // Clears any additionalArgs that CreateSlotsSpinRequestModel copied in as
            // forceOutcome.
            slotsV1SpinModel.forceOutcome = null;
            FreeSpinPathObject freeSpin = new FreeSpinPathObject()
            {
                gameId = message.GameID
            };
            _seamGameService.freeSpin(slotsV1SpinModel, freeSpin, _authenticationService.CurrentSession.SessionToken, (result) =>
            {
                SEAMTools.ProcessResult(result, _reconnectService, (r) =>
                  {
                      CheckJackpots(message, r.SlotsV1SpinResponseModel, tokensBet, OnSpinResponse);
                  }, () =>
                  {
                      RequestFreeJackpotSpin(message, tokensBet, lastAward, OnSpinResponse);
                  }, null);
            });
        }

        /// <summary>
        /// If the jackpot service is up and offers a jackpot for this game, signals it enabled,
        /// records the bet and lets the service process the response. The service then either
        /// delivers its own data or requests a free spin. Otherwise it signals the jackpot as
        /// disabled, not won and not qualified, and returns the raw response data.
        /// </summary>
        private void CheckJackpots(SpinRequestMessage message, SlotsV1SpinResponseModel response, long tokensBet, System.Action<Dictionary<string, object>> OnSpinResponse)
        {
            if (!_jackpotService.IsServiceDown && _jackpotService.IsJackpotAvailable(message.GameID))
            {
                _signalBus.Fire(new ProgressiveJackpotEnabledSignal(true));
                _jackpotService.SetBet(message.GameID, tokensBet);
                _jackpotService.ProcessSlotsJackpot(message.GameID, response, tokensBet, (v) =>
                {
                    OnSpinResponse.Invoke(v.data);
                }, () =>
                {
                    // The response's tokensWon becomes lastAward for the free spin, which
                    // subtracts it through balanceAdjustment.
                    RequestFreeJackpotSpin(message, tokensBet, response.tokensWon, OnSpinResponse);
                });
            }
            else
            {
                _signalBus.Fire(new ProgressiveJackpotEnabledSignal(false));
                _signalBus.Fire(new ProgressiveJackpotNoWinSignal());
                _signalBus.Fire(new ProgressiveJackpotQualifiedSignal(false));
                OnSpinResponse.Invoke(response.data);
            }
        }

        /// <summary>
        /// Copies only the properties the message has: baseBet, ba as betAmount, coinValue, and
        /// additionalArgs as forceOutcome. Absent properties keep the model's defaults.
        /// </summary>
        private SlotsV1SpinRequestModel CreateSlotsSpinRequestModel(SpinRequestMessage spinRequestMessage)
        {
            var spinRequestModel = new SlotsV1SpinRequestModel();
            if (spinRequestMessage.HasProperty("baseBet"))
            {
                spinRequestModel.baseBet = (int)spinRequestMessage.GetProperty("baseBet");
            }
            if (spinRequestMessage.HasProperty("ba"))
            {
                spinRequestModel.betAmount = (int)spinRequestMessage.GetProperty("ba");
            }
            if (spinRequestMessage.HasProperty("coinValue"))
            {
                spinRequestModel.coinValue = (int)spinRequestMessage.GetProperty("coinValue");
            }
            if (spinRequestMessage.HasProperty("additionalArgs"))
            {
                spinRequestModel.forceOutcome = (Dictionary<string, object>)spinRequestMessage.GetProperty("additionalArgs");
            }
            return spinRequestModel;
        }
    }
}
