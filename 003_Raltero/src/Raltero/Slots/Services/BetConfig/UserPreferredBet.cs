/*
 * Fetches a player's preferred bet from the Seam bet config service and reports the player's next
 * bet back to it. Access is limited to games whose ids are listed in a JSON feature config. The
 * config is read once, after the first login finishes. Each fetch answers through a callback with
 * a bucket id and a previous bet. The fetch also subscribes to spin and game-close signals, so the
 * total bet of the next successful spin is sent back to the service. Other code can push a bet
 * override through an event, and all of that event's handlers are dropped when the game is
 * deactivated.
 */
using System;
using System.Collections.Generic;
using Frame.Authentication;
using Frame.Balance;
using Frame.FeatureConfig;
using Frame.Logger;
using Frame.Networking;
using Raltero.Modules.Games;
using Newtonsoft.Json;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.betconfig;
using Seam.SDK.betconfig.Model;
using Seam.SDK.betconfig.Path;
using Zenject;

namespace Raltero.Slots.Services.BetConfig
{
    public class UserPreferredBet : Feature, IUserPreferredBet
    {
        private IUserService                _userService;
        private IBalanceModel               _balanceModel;
        private IAuthenticationService      _authenticationService;
        private SeamBetconfig               _seamBetConfig;
        private IFeatureConfigModel         _featureConfig;

        private const string UserPreferredBetConfigKey  = "userPreferredBet.config";
        /// <summary>
        /// Handed to the Feature base as IsActiveKey in the constructor. The config JSON is parsed
        /// only while IsActive is true.
        /// </summary>
        private const string UserPreferredBetEnabledKey = "userPreferredBet.isEnabled";
        private IGameActivationModel                    gameActivationModel;
        private SpinSuccessSignal                       spinEvent;
        private SignalBus                               _signalBus;
        /// <summary>
        /// Null until FetchFeatureConfigData runs after login; after that it is never null.
        /// IsGameSupported and GetBetIndexPercentage read it without a null check, so they need
        /// login to have finished first.
        /// </summary>
        private UserPreferredBetData                    userPreferredBetData;

        public event Action<long> OnOverrideBetAmount;

        public UserPreferredBet(
            IUserService userService, 
            IAuthenticationService authenticationService,
            IFeatureConfigModel     featureConfig,
            IGameActivationModel inGameActivationModel,
            SignalBus  signalBus,
            SeamEnvironment environment,
            SeamOptions options,
            IBalanceModel balanceModel
        )
        {
            _userService            = userService;
            _balanceModel           = balanceModel;
            _authenticationService  = authenticationService;
            _featureConfig          = featureConfig;

            gameActivationModel     = inGameActivationModel;
            // Deactivation is watched so that override handlers from the closed game are cleared.
            gameActivationModel.StateChanged += OnGameActivationStateChanged;
            _signalBus              = signalBus;
            
            _seamBetConfig = SeamBetconfigClient.Builder()
                .Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, options);
            
            IsActiveKey = UserPreferredBetEnabledKey;
            // The config is loaded on the first LoginFinished only, because OnUserLogin removes
            // itself before loading.
            _userService.LoginFinished += OnUserLogin;
        }

        private void OnUserLogin() {
            _userService.LoginFinished -= OnUserLogin;
            FetchFeatureConfigData();
        }

        /// <summary>
        /// The callback receives (bucketId, previousBet). The pair (null, 0) means the game is not
        /// supported or the request failed.
        /// </summary>
        public void FetchUserPreferredBets(Action<int?, long> OnBetsFetched)
        {
            if (!IsGameSupported(gameActivationModel.GameId))
            {
                OnBetsFetched?.Invoke(null, 0);
                return;
            }

            // Subscribed before the request is sent, so the next successful spin is reported
            // whether or not the response has arrived. A game close before any spin drops both
            // subscriptions instead.
            _signalBus.Subscribe<SpinSuccessSignal>(OnSpinSuccess);
            _signalBus.Subscribe<GameClosedSignal>(OnGameExited);

            var getUserBetHistoryPath = new GetUserBetHistoryPathObject();
            // The current balance is sent as a string in the path object.
            getUserBetHistoryPath.balance = _balanceModel.GetBalance().ToString();

            _seamBetConfig.getUserBetHistory(getUserBetHistoryPath, _authenticationService.CurrentSession.SessionToken, 
                result => {
                    SEAMTools.ProcessResult(result, () =>
                    {
                        RalteroLog.LogDebug("Fetch User Preferred Bet, Success, bucketDelta = " + result.BetConfigResponseModel.bucketId + ", previousBet = " + result.BetConfigResponseModel.defaultbet);
                        // defaultbet is nullable; a success response that omits it reports 0.
                        OnBetsFetched?.Invoke(result.BetConfigResponseModel.bucketId, result.BetConfigResponseModel.defaultbet.GetValueOrDefault() );
                    }, () =>
                    {
                        var seamError = result.SeamError;
                        RalteroLog.LogError("Fetch User Preferred Bet, Failure with " + seamError + ", " + seamError.message);
                        OnBetsFetched?.Invoke(null, 0);
                    }, true);
                });
        }

        private bool IsGameSupported(string gameId)
        {
            return userPreferredBetData.gameIds.Contains(gameId);
        }

        /// <summary>
        /// Sends the spin's total bet and the current balance to create a bet history entry. The
        /// response is ignored.
        /// </summary>
        private void SendUserPreferredBet(long inCurrentBet)
        {
            var req = new BetConfigRequestModel
            {
                currentBet      = inCurrentBet,
                currentBalance  = _balanceModel.GetBalance()
            };

            RalteroLog.LogDebug("Send User Preferrd Bet to create user bet history");

            _seamBetConfig.createUserBetHistory(
                req,
                _authenticationService.CurrentSession.SessionToken,
                result => {

                });
        }

        private void OnSpinSuccess(SpinSuccessSignal spinSignal)
        {
            // Removing both handlers here means only the first successful spin after each fetch is
            // reported.
            _signalBus.Unsubscribe<SpinSuccessSignal>(OnSpinSuccess);
            _signalBus.Unsubscribe<GameClosedSignal>(OnGameExited);
            SendUserPreferredBet(spinSignal.TotalBet);
        }

        private void OnGameExited(GameClosedSignal gameClosed)
        {
            // TryUnsubscribe is used because OnSpinSuccess may already have removed these
            // handlers, and Zenject's plain Unsubscribe expects a live subscription.
            _signalBus.TryUnsubscribe<SpinSuccessSignal>(OnSpinSuccess);
            _signalBus.TryUnsubscribe<GameClosedSignal>(OnGameExited);
        }

        private void FetchFeatureConfigData()
        {
            // A parse failure is logged and swallowed, which leaves userPreferredBetData as it
            // was.
            if (IsActive && _featureConfig.TryGetConfigValueAsString(UserPreferredBetConfigKey, out string configJson))
            {
                try
                {
                    userPreferredBetData = JsonConvert.DeserializeObject<UserPreferredBetData>(configJson);
                }
                catch (Exception ex)
                {
                    RalteroLog.LogHandledException(ex);
                }
            }

            // With the feature off, no config value, or a failed parse, an empty default instance
            // is used instead.
            if (userPreferredBetData == null)
            {
                userPreferredBetData = new UserPreferredBetData();
            }
        }

        public List<int> GetBetIndexPercentage()
        {
            // A copy is returned only for exactly three entries that sum to 100. For example,
            // [50,30,20] is returned, while [50,30,30] or a two-entry list yields null.
            if (userPreferredBetData.betIndexPercentage.Count == 3)
            {   
                var firstPercentage = userPreferredBetData.betIndexPercentage[0];
                var secondtPercentage = userPreferredBetData.betIndexPercentage[1];
                var thirdPercentage = userPreferredBetData.betIndexPercentage[2];
                if (firstPercentage + secondtPercentage + thirdPercentage != 100)
                {
                    return null;
                }
                return new List<int>() { firstPercentage,
                    secondtPercentage, 
                    thirdPercentage
                };
            }
            
            return null;
        }

        /// <summary>
        /// Forwards the amount to every handler currently subscribed to OnOverrideBetAmount.
        /// </summary>
        public void SetUserPreferredBet(long betAmount)
        {
            OnOverrideBetAmount?.Invoke(betAmount);
        }

        private void OnGameActivationStateChanged(GameActivationState state)
        {
            if (state == GameActivationState.Deactivated)
            {
                // Assigning null drops every subscriber at once, so a later SetUserPreferredBet
                // does not reach handlers from a game that has closed.
                OnOverrideBetAmount = null;
            }
        }
    }
}
