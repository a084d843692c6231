/*
 * Manages progressive jackpots per game. It fetches tier configuration and live status from the
 * jackpots client, builds one slots, bingo or MillionaireMachine jackpot object per game ID and
 * caches it, and submits claims. When a claim comes back approved and not locked, it fires win
 * signals and updates the cached jackpot. Callers must first run GetJackpotConfiguration(gameID,
 * success, fail); until that game is cached, every per-game query returns a default. Constructor
 * signal subscriptions push bet changes into the cached jackpots and toggle a service-down flag.
 * JackpotMock and JackpotTierMock build tier status and claim results locally from a config model,
 * using a time-driven feed and random winners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using Frame;
using Frame.Common;
using Frame.Authentication;
using Frame.FeatureConfig;
using Frame.Networking;
using Raltero.Services.ProgressiveJackpot.Bingo;
using Raltero.Services.ProgressiveJackpot.Slots;
using Raltero.Services.ProgressiveJackpot.MillionaireMachine;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.jackpots;
using Seam.SDK.jackpots.Model;
using Seam.SDK.jackpots.Result;
using Seam.SDK.jackpots.Path;
using Seam.SDK.slots.Model;
using Newtonsoft.Json;
using UniRx;
using Frame.EventDispatcher;
using Raltero.Modules.Games;

namespace Raltero.Services.ProgressiveJackpot
{
    #region Service classes
    /// <summary>
    /// Every public per-game query goes through IsJackpotAvailable, so an inactive feature or an
    /// uncached game yields null, 0, false or DateTime.Now instead of touching the dictionary.
    /// </summary>
    public class ProgressiveJackpotService : Feature, IProgressiveJackpotService
    {
        private IFeatureConfigModel _featureConfigService;
        private DiContainer _container;
        private SignalBus _signalBus;
        private IAuthenticationService _authenticationService;
        private SeamJackpots _seamProxy;
        /// <summary>
        /// Holds the four signal subscriptions made in the constructor; the finalizer disposes
        /// them.
        /// </summary>
        private CompositeDisposable _disposables = new CompositeDisposable();
        /// <summary>
        /// Feature-config key whose JSON string LoadSettings deserializes into _settings.
        /// </summary>
        private readonly string _jackpotsSettingFeature;

        /// <summary>
        /// Defaults stay in use until LoadSettings finds a config value; they supply the poll
        /// frequencies handed to new jackpots and the two timeout properties.
        /// </summary>
        private ProgressiveJackpotSettings _settings = new ProgressiveJackpotSettings();
        #region SEAM result keys
        /// <summary>
        /// Keys read from tier qualification maps and from slots spin result dictionaries, or
        /// written into slots claim data.
        /// </summary>
        private const string SymbolKey = "symbol";
        private const string SizeKey = "size";
        private const string MinimumBetKey = "minimumBet";
        private const string winAmountKey = "winAmount";
        private const string jackpotKey = "jackpot";
        private const string gameSessionWinKey = "gameSessionWin";
        private const string winDataKey = "winData";
        private const string resultsKey = "results";
        private const string winPatternsKey = "winPatterns";
        private const string tokensBetKey = "tokensBet";
        private const string tokensWonKey = "tokensWon";
        private const string tokenBalanceKey = "tokenBalance";
        private const string dataKey = "data";

        /// <summary>
        /// Keys of the claim data sent for bingo jackpots.
        /// </summary>
        private const string HighestBingoOnCardKey = "HighestBingoOnCard";
        private const string GameSessionCountKey = "GameSessionCount";
        private const string JackpotTierKey = "JackpotTier";

        private const string JackpotTypeKey = "JackpotType";
        #endregion
        #region internal members
        /// <summary>
        /// Game ID that makes ProcessJackpotConfiguration build a MillionaireMachine jackpot
        /// instead of a bingo one.
        /// </summary>
        private readonly string _mmJackpotKey;
        /// <summary>
        /// Cache keyed by game ID. An entry exists only after a configuration with JackpotAvailable
        /// true, and ReleaseJackpotData or ReleaseAllJackpots disposes it and removes it.
        /// </summary>
        private Dictionary<string, AbstractProgressiveJackpotBase> _jackpots;
        #endregion

        #region service down properties
        /// <summary>
        /// Set by the timeout signal and cleared by the recover signal; IsServiceDown also reports
        /// true whenever the feature is inactive.
        /// </summary>
        private bool _isServiceDown;
        #endregion
        #region Constructor and Destructor
        public ProgressiveJackpotService(string featureKey, string featureName, string configKey, string mmJackpot, SeamEnvironment environment, SeamOptions options,
           IAuthenticationService authenticationService, IFeatureConfigModel featureConfigService, SignalBus signalBus, DiContainer container)
        {
            _authenticationService = authenticationService;

            // One client is built from the environment credentials and options; every server call
            // below passes the current session token to it.
            _seamProxy = SeamJackpotsClient.Builder().Build(
                    environment.region,
                    environment.stage,
                    environment.endPoint,
                    environment.appId,
                    environment.appSecret,
                    environment.userSecret,
                    environment.masterSecret,
                    options);

            FeatureName = featureName;
            IsActiveKey = featureKey;
            _jackpotsSettingFeature = configKey;
            _mmJackpotKey = mmJackpot;
            _featureConfigService = featureConfigService;
            _signalBus = signalBus;
            _container = container;

            _jackpots = new Dictionary<string, AbstractProgressiveJackpotBase>();

            // Bet signals keep cached jackpots in step with the player's bet, and timeout signals
            // flip _isServiceDown.
            _signalBus.GetStream<BetLevelChangedSignal>().Subscribe(BetChanged).AddTo(_disposables);
            _signalBus.GetStream<ProgressiveJackpotTimeoutSignal>().Subscribe(SetServiceDown).AddTo(_disposables);
            _signalBus.GetStream<ProgressiveJackpotTimeoutRecoverSignal>().Subscribe(RecoverService).AddTo(_disposables);
            _signalBus.GetStream<ProgressiveJackpotDefaultBetSignal>().Subscribe(DefaultBetSet).AddTo(_disposables);
        }
        /// <summary>
        /// Disposing here ends the signal subscriptions, so the handlers stop being called.
        /// </summary>
        ~ProgressiveJackpotService()
        {
            _disposables.Dispose();
        }
        #endregion

        #region seam get status
        /// <summary>
        /// Posts a claim for one tier, sending the tier's start date and caller-built claim data. A
        /// processed result is mapped and passed to claimResultCallback even when not approved, so
        /// callers must check Approved and Locked themselves; a failed result calls
        /// onClaimFailCallback.
        /// </summary>
        public void ClaimJackpot(string gameID, string tier, DateTime tierStartDate, Dictionary<string, object> claimData, Action<ClaimProgressiveJackpotResultModel> claimResultCallback, Action onClaimFailCallback)
        {
            var queryPath = new PostJackpotClaimPathObject()
            {
                gameId = gameID,
                tier = tier
            };

            var spinInfo = new JackpotSpinModel()
            {
                startDate = tierStartDate,
                data = claimData
            };

            _seamProxy.postJackpotClaim(spinInfo, queryPath, _authenticationService.CurrentSession.SessionToken, (PostJackpotClaimResult result) =>
            {
                SEAMTools.ProcessResult(result, (r) =>
                {
                    claimResultCallback?.Invoke(GetClaimResultModel(result.JackpotClaimModel));
                },
                (r) =>
                {
                    onClaimFailCallback?.Invoke();
                }, true);
            });
        }
        /// <summary>
        /// Unwraps the nullable amount, approved and locked fields with .Value, so the server model
        /// must carry all three.
        /// </summary>
        private ClaimProgressiveJackpotResultModel GetClaimResultModel(JackpotClaimModel model)
        {
            return new ClaimProgressiveJackpotResultModel
                (model.gameId, model.tier, model.nextDate, model.amount.Value, model.approved.Value, model.locked.Value);
        }
        /// <summary>
        /// Raw server fetch. A failed request does not reach a separate failure path: it reports a
        /// config with JackpotAvailable false, which ProcessJackpotConfiguration treats as failure.
        /// </summary>
        public void GetJackpotConfiguration(string GameID, Action<ProgressiveJackpotConfigModel> configCallback)
        {
            var pathObject = new GetJackpotJackpotConfigPathObject()
            {
                gameId = GameID
            };

            _seamProxy.getJackpotJackpotConfig(pathObject, _authenticationService.CurrentSession.SessionToken, (GetJackpotJackpotConfigResult result) =>
            {
                SEAMTools.ProcessResult(result, (r) =>
                {
                    configCallback?.Invoke(GetJackpotConfigModel(result.JackpotConfigModel));
                },
                (r) =>
                {
                    configCallback?.Invoke(new ProgressiveJackpotConfigModel(GameID, false, false));
                }, true);
            });
        }
        /// <summary>
        /// A null or empty tier list yields an unavailable config. Otherwise the game counts as
        /// slots when the first tier's qualification map has a symbol key. Example: qualified
        /// {symbol:"A", size:5, minimumBet:100} gives MinimumBet 100 and a trigger ("A", 5); with
        /// no minimumBet key the minimum is 0.
        /// </summary>
        private ProgressiveJackpotConfigModel GetJackpotConfigModel(JackpotConfigModel model)
        {
            if (model.tiers == null || model.tiers.Count == 0)
            {
                return new ProgressiveJackpotConfigModel(model.gameId, false, false);
            }

            // The tier count is known to be above zero here, so JackpotAvailable is true for every
            // config built past the early return.
            var configModel = new ProgressiveJackpotConfigModel(model.gameId, model.tiers.Count > 0, model.tiers[0].qualified.ContainsKey(SymbolKey));
            foreach (var tier in model.tiers)
            {
                long MinimumBet = 0;
                if (tier.qualified.ContainsKey(MinimumBetKey))
                {
                    // Going through ToString lets the parse accept whatever numeric type the JSON
                    // deserializer stored.
                    MinimumBet = long.Parse(tier.qualified[MinimumBetKey].ToString());
                }
                var tierModel = new ProgressiveJackpotTierConfigModel(tier.tier, tier.startDate, tier.currentDate, tier.seed.Value, tier.feedRate.Value, tier.amount.Value, MinimumBet);
                if (tier.qualified.ContainsKey(SymbolKey))
                {
                    // A tier that has a symbol must also carry a size entry, or the lookup throws.
                    tierModel.AddTrigger((string)tier.qualified[SymbolKey], int.Parse(tier.qualified[SizeKey].ToString()));
                }

                configModel.AddTier(tierModel);
            }

            return configModel;
        }
        /// <summary>
        /// With an invalid session the callback gets null and no request is sent; the failure path
        /// also yields null, so callers must handle it.
        /// </summary>
        public void GetJackpotStatus(string GameID, Action<ProgressiveJackpotStatusModel> obtainedStatusCallback)
        {
            if (!_authenticationService.CurrentSession.IsValid)
            {
                obtainedStatusCallback?.Invoke(null);
                return;
            }

            var pathObject = new GetJackpotStatusPathObject()
            {
                gameId = GameID
            };

            _seamProxy.getJackpotStatus(pathObject, _authenticationService.CurrentSession.SessionToken, (GetJackpotStatusResult result) =>
            {
                SEAMTools.ProcessResult(result, (r) =>
                {
                    obtainedStatusCallback?.Invoke(GetJackpotStatusModel(result.JackpotStatusModel));
                },
                (r) =>
                {
                    obtainedStatusCallback?.Invoke(null);
                }, true);
            });
        }
        /// <summary>
        /// A missing amountWon on a winner becomes 0; tiers with no winner get a null winner model.
        /// </summary>
        private ProgressiveJackpotStatusModel GetJackpotStatusModel(JackpotStatusModel model)
        {
            var statusModel = new ProgressiveJackpotStatusModel(model.gameId);
            foreach (var tier in model.tiers)
            {
                ProgressiveJackpotWinnerModel WinnerModel = null;
                if (tier.winner != null)
                {
                    WinnerModel = new ProgressiveJackpotWinnerModel(tier.winner.name, (tier.winner.amountWon.HasValue ? tier.winner.amountWon.Value : 0), tier.winner.winDate);
                }
                var tierModel = new ProgressiveJackpotTierStatusModel(tier.tier, tier.amount.Value, tier.startDate, tier.currentDate, WinnerModel);
                statusModel.AddTierStatus(tierModel);
            }

            return statusModel;
        }
        #endregion

        #region JACKPOTS
        public int WarningTimeout { get { return _settings.WarningTimeout; } }
        public int StopTimeout { get { return _settings.StopTimeout; } }
        public bool IsServiceDown { get { return !IsActive || _isServiceDown; } }

        /// <summary>
        /// Runs only while active and replaces _settings wholesale each time a config value is
        /// found; if the key is absent, the previous settings stay.
        /// </summary>
        private void LoadSettings()
        {
            if (!IsActive)
            {
                return;
            }

            string featureConfig = string.Empty;
            if (_featureConfigService.TryGetConfigValueAsString(_jackpotsSettingFeature, out featureConfig))
            {
                _settings = JsonConvert.DeserializeObject<ProgressiveJackpotSettings>(featureConfig);
            }
        }

        #region API
        /// <summary>
        /// Public entry point that must succeed before any other per-game call works. Settings are
        /// reloaded on every call, but an already cached game reports success without a server
        /// round trip.
        /// </summary>
        public void GetJackpotConfiguration(string gameID, Action onConfigurationSuccess, Action onConfigurationFailed)
        {
            if (!IsActive)
            {
                onConfigurationFailed?.Invoke();
                return;
            }

            LoadSettings();
            if (_jackpots.ContainsKey(gameID))
            {
                onConfigurationSuccess?.Invoke();
            }
            else
            {
                GetServerConfiguration(gameID, onConfigurationSuccess, onConfigurationFailed);
            }
        }

        /// <summary>
        /// Connects the callback-based fetch to the cache-building step.
        /// </summary>
        private void GetServerConfiguration(string gameID, Action onSucessCallback, Action onFailCallback)
        {
            GetJackpotConfiguration(gameID, (ProgressiveJackpotConfigModel result) =>
            {
                ProcessJackpotConfiguration(result, onSucessCallback, onFailCallback);
            });
        }
        /// <summary>
        /// Picks the jackpot type: slots when the first tier has a symbol trigger; otherwise
        /// MillionaireMachine when GameID equals _mmJackpotKey, else bingo. Bingo and
        /// MillionaireMachine share BingoPollFrequency.
        /// </summary>
        private void ProcessJackpotConfiguration(ProgressiveJackpotConfigModel configuration, Action onSucessCallback, Action onFailCallback)
        {
            if (!configuration.JackpotAvailable)
            {
                onFailCallback?.Invoke();
            }
            else
            {
                AbstractProgressiveJackpotBase jackpot;
                if (configuration.IsSlotsGame)
                {
                    jackpot = new Slots.ProgressiveJackpot(configuration, _settings.SlotsPollFrequency, this, _signalBus, _container);
                }
                else
                {
                    if (configuration.GameID != _mmJackpotKey)
                    {
                        jackpot = new Bingo.ProgressiveJackpot(configuration, _settings.BingoPollFrequency, this, _signalBus, _container);
                    }
                    else
                    {
                        jackpot = new MillionaireMachine.ProgressiveJackpot(configuration, _settings.BingoPollFrequency, this, _signalBus, _container);
                    }
                }

                // Dependencies are injected before the jackpot is cached and success is reported,
                // so callers never see an uninjected entry.
                _container.Inject(jackpot);

                // Keyed by the GameID from the server config; Dictionary.Add throws if that key is
                // already present.
                _jackpots.Add(jackpot.GameID, jackpot);
                onSucessCallback?.Invoke();
            }

        }
        public bool IsJackpotAvailable(string gameID)
        {
            return IsActive && _jackpots.ContainsKey(gameID);
        }
        /// <summary>
        /// Reads the first spin result's winData and checks its win patterns against the jackpot's
        /// triggers. It always fires the qualified signal, based on the first tier's eligibility,
        /// and a no-win signal. Then it either claims or passes spinData on unchanged.
        /// </summary>
        public void ProcessSlotsJackpot(string gameID, SlotsV1SpinResponseModel spinData, long tokensBet, Action<SlotsV1SpinResponseModel> onEndProcessing, Action onProcessingFailed)
        {
            if (!IsJackpotAvailable(gameID))
            {
                onProcessingFailed?.Invoke();
                return;
            }

            Raltero.Services.ProgressiveJackpot.Slots.ProgressiveJackpot jackpot = _jackpots[gameID] as Raltero.Services.ProgressiveJackpot.Slots.ProgressiveJackpot;
            // Expects data.results[0].winData to hold winAmount and winPatterns; any other shape
            // makes these casts throw.
            Dictionary<string, object> win = (Dictionary<string, object>)((List<object>)((Dictionary<string, object>)spinData.data)[resultsKey])[0];
            Dictionary<string, object> winData = (Dictionary<string, object>)win[winDataKey];
            long winAmount = (long)winData[winAmountKey];

            bool wonJackpot = false;
            string winnerTier = string.Empty;
            Dictionary<string, object> winningCombination = null;
            if (winData[winPatternsKey] != null)
            {
                List<object> linesWon = (List<object>)winData[winPatternsKey];
                wonJackpot = jackpot.CheckPossibleJackpot(linesWon, out winnerTier, out winningCombination);
            }

            // Eligibility is judged on the first tier only; GetJackpotTiers cannot return null
            // here because availability was checked above.
            bool isEligible = IsElegible(gameID, GetJackpotTiers(gameID)[0]);
            _signalBus.Fire(new ProgressiveJackpotQualifiedSignal(isEligible));
            _signalBus.Fire(new ProgressiveJackpotNoWinSignal());

            if (wonJackpot)
            {
                // Claim data carries the bet, the spin's token figures and the raw spin data, so
                // the server can check the win.
                Dictionary<string, object> claimData = new Dictionary<string, object>();
                claimData.Add(tokensBetKey, tokensBet);
                claimData.Add(tokensWonKey, spinData.tokensWon);
                claimData.Add(tokenBalanceKey, spinData.tokenBalance);
                claimData.Add(dataKey, spinData.data);


                ClaimJackpot(gameID, winnerTier, _jackpots[gameID].GetStartDate(winnerTier), claimData, (r) =>
                {
                    if (r.Approved && !r.Locked)
                    {
                        _signalBus.Fire(new ProgressiveJackpotWinSignal(r.Amount));
                        _signalBus.Fire(new ProgressiveJackpotLocalWinSignal(gameID, winnerTier, r.Amount, r.ClaimDate));
                        _signalBus.Fire(new ProgressiveJackpotSeedValueSignal(GetJackpotSeedValue(gameID, winnerTier)));
                        jackpot.Claim(winnerTier, r.ClaimDate);
                        // The jackpot replaces the line payout rather than adding to it. Example:
                        // line paid 500 and the claim amount is 10,000, so jackpotWin is 9,500.
                        // The line's winAmount becomes 10,000, winData's total goes from 800 to
                        // 10,300, and tokensWon, tokenBalance and gameSessionWin each rise by
                        // 9,500.
                        long original = (long)winningCombination[winAmountKey];
                        long jackpotWin = r.Amount - original;
                        winningCombination[winAmountKey] = r.Amount;
                        winningCombination.Add(jackpotKey, true);
                        winData[winAmountKey] = winAmount + jackpotWin;
                        spinData.tokensWon += jackpotWin;
                        spinData.tokenBalance += jackpotWin;
                        ((Dictionary<string, object>)spinData.data)[gameSessionWinKey] = (long)((Dictionary<string, object>)spinData.data)[gameSessionWinKey] + jackpotWin;
                        onEndProcessing?.Invoke(spinData);
                    }
                    else
                    {
                        // A claim that is unapproved or locked ends in failure and spinData is not
                        // passed back.
                        onProcessingFailed?.Invoke();
                    }
                }, onProcessingFailed);
            }
            else
            {
                onEndProcessing?.Invoke(spinData);
            }
        }
        /// <summary>
        /// Bingo claim: the claim data holds the highest bingo on the card, the session count and
        /// the tier. Only an approved, unlocked result fires the local win signal, updates the
        /// cached tier and reports an award model carrying the amount.
        /// </summary>
        public void ClaimBingoJackpot(string gameID, int highestBingoOnCard, int gameSessionCount, string jackpotTier, Action<ProgressiveJackpotBingoAwardModel> OnClaimSuccess, Action OnClaimFailed)
        {
            if (!IsJackpotAvailable(gameID))
            {
                OnClaimFailed?.Invoke();
                return;
            }

            var claimData = new Dictionary<string, object>
            {
                { HighestBingoOnCardKey, highestBingoOnCard},
                { GameSessionCountKey, gameSessionCount},
                { JackpotTierKey, jackpotTier}
            };
            ClaimJackpot(gameID, jackpotTier, _jackpots[gameID].GetStartDate(jackpotTier), claimData, (r) =>
            {
                if (r.Approved && !r.Locked)
                {
                    ProgressiveJackpotBingoAwardModel bingoInfo = new ProgressiveJackpotBingoAwardModel(gameID, jackpotTier, true, r.Amount);
                    _signalBus.Fire(new ProgressiveJackpotLocalWinSignal(gameID, jackpotTier, r.Amount, r.ClaimDate));
                    _jackpots[gameID].Claim(jackpotTier, r.ClaimDate);
                    OnClaimSuccess?.Invoke(bingoInfo);
                }
                else
                {
                    OnClaimFailed?.Invoke();
                }
            }, OnClaimFailed);
        }

        /// <summary>
        /// MillionaireMachine claim: the claim data holds a fixed type string, a lastBet of 1 and
        /// the given flag. Success reports only the claimed amount, after the local win signal and
        /// the cached tier update.
        /// </summary>
        public void ClaimMMJackpot(string gameID, string jackpotTier, bool rigged, Action<long> OnClaimSuccess, Action OnClaimFailed)
        {
            if (!IsJackpotAvailable(gameID))
            {
                OnClaimFailed?.Invoke();
                return;
            }

            var claimData = new Dictionary<string, object>
            {
                { JackpotTypeKey, "MillionaireMachine"},
                { "lastBet", 1},
                {"rigged", rigged }
            };
            ClaimJackpot(gameID, jackpotTier, _jackpots[gameID].GetStartDate(jackpotTier), claimData, (r) =>
            {
                if (r.Approved && !r.Locked)
                {
                    ProgressiveJackpotBingoAwardModel jackpotInfo = new ProgressiveJackpotBingoAwardModel(gameID, jackpotTier, true, r.Amount);
                    _signalBus.Fire(new ProgressiveJackpotLocalWinSignal(gameID, jackpotTier, r.Amount, r.ClaimDate));
                    _jackpots[gameID].Claim(jackpotTier, r.ClaimDate);
                    OnClaimSuccess?.Invoke(r.Amount);
                }
                else
                {
                    OnClaimFailed?.Invoke();
                }
            }, OnClaimFailed);
        }

        /// <summary>
        /// Returns null for an unavailable game, unlike the numeric getters below, which return 0.
        /// </summary>
        public IList<string> GetJackpotTiers(string gameID)
        {
            if (!IsJackpotAvailable(gameID))
                return null;

            return _jackpots[gameID].Tiers;
        }
        public long GetJackpotBaseValue(string gameID, string tier)
        {
            if (!IsJackpotAvailable(gameID))
                return 0;

            return _jackpots[gameID].GetBaseValue(tier);
        }
        public long GetJackpotValue(string gameID, string tier)
        {
            if (!IsJackpotAvailable(gameID))
                return 0;

            return _jackpots[gameID].GetValue(tier);
        }
        /// <summary>
        /// Falls back to the current time when the game is unavailable.
        /// </summary>
        public DateTime GetJackpotInitializationDate(string gameID, string tier)
        {
            if (!IsJackpotAvailable(gameID))
                return DateTime.Now;

            return _jackpots[gameID].GetInitializationDate(tier);
        }
        public bool IsElegible(string gameID, string tier)
        {
            if (!IsJackpotAvailable(gameID))
                return false;

            return _jackpots[gameID].IsElegible(tier);
        }
        public long GetJackpotSeedValue(string gameID, string tier)
        {
            if (!IsJackpotAvailable(gameID))
                return 0;

            return _jackpots[gameID].GetSeedValue(tier);
        }

        #endregion
        #region internal operations
        /// <summary>
        /// Disposes every cached jackpot before clearing, so the loop only reads the key collection
        /// and never modifies it mid-iteration.
        /// </summary>
        public void ReleaseAllJackpots()
        {
            foreach (var jackpot in _jackpots.Keys)
            {
                _jackpots[jackpot].Dispose();
            }
            _jackpots.Clear();
        }
        /// <summary>
        /// Does nothing for an unknown game or an inactive feature; otherwise it disposes the entry
        /// before removing it.
        /// </summary>
        public void ReleaseJackpotData(string gameID)
        {
            if (!IsJackpotAvailable(gameID))
            {
                return;
            }
            _jackpots[gameID].Dispose();
            _jackpots.Remove(gameID);
        }
        /// <summary>
        /// Applies one bet to every cached jackpot; driven by BetLevelChangedSignal.
        /// </summary>
        public void SetBet(long bet)
        {
            foreach (var jackpot in _jackpots.Values)
            {
                jackpot.SetBet(bet);
            }
        }
        /// <summary>
        /// Applies a bet to one game only; driven by the default-bet signal.
        /// </summary>
        public void SetBet(string gameID, long bet)
        {
            if (!IsJackpotAvailable(gameID))
            {
                return;
            }
            _jackpots[gameID].SetBet(bet);
        }
        public long GetMinimumBet(string gameID, string tier)
        {
            if (!IsJackpotAvailable(gameID))
                return 0;

            return _jackpots[gameID].GetMinimumBet(tier);
        }
        public double GetIncrement(string gameID, string tier)
        {
            if (!IsJackpotAvailable(gameID))
                return 0;

            return _jackpots[gameID].GetIncrement(tier);
        }
        #endregion
        #endregion

        #region event handlers
        /// <summary>
        /// Gives the named game its default bet.
        /// </summary>
        private void DefaultBetSet(ProgressiveJackpotDefaultBetSignal signal)
        {
            SetBet(signal.GameID, signal.DefaultBet);
        }
        /// <summary>
        /// The total bet from the signal goes to all cached jackpots, whatever game they belong to.
        /// </summary>
        private void BetChanged(BetLevelChangedSignal signal)
        {
            SetBet(signal.Totalbet);
        }
        private void SetServiceDown(ProgressiveJackpotTimeoutSignal signal)
        {
            _isServiceDown = true;
        }
        private void RecoverService(ProgressiveJackpotTimeoutRecoverSignal singal)
        {
            _isServiceDown = false;
        }
        #endregion
    }
    #endregion

    #region Jackpot Mock Classes
    /// <summary>
    /// Builds one JackpotTierMock per tier of a config model and reports status or claims through
    /// them. Tier lookups use First, which throws InvalidOperationException when no tier matches.
    /// </summary>
    public class JackpotMock
    {
        List<JackpotTierMock> _tiers;
        ProgressiveJackpotConfigModel _config;

        public JackpotMock(ProgressiveJackpotConfigModel model)
        {
            _config = model;
            _tiers = new List<JackpotTierMock>();

            foreach (var tier in model.Tiers)
            {
                _tiers.Add(new JackpotTierMock(tier));
            }
        }

        public string GameID { get { return _config.GameID; } }
        #region sim data
        /// <summary>
        /// Each call runs every tier's random update before reading its status.
        /// </summary>
        public ProgressiveJackpotStatusModel GetStatus()
        {
            ProgressiveJackpotStatusModel model = new ProgressiveJackpotStatusModel(GameID);

            foreach (var tier in _tiers)
            {
                model.AddTierStatus(tier.GetStatus());
            }

            return model;
        }

        /// <summary>
        /// Marks the named tier as just won by that name, which also restarts its feed.
        /// </summary>
        public void SetWinner(string tier, string winnerName)
        {
            _tiers.First(t => t.Tier == tier).SetWinner(winnerName);
        }

        /// <summary>
        /// Forwards a claim to the matching tier, which answers through one of the two callbacks.
        /// </summary>
        public void ClaimJackpot(string tier, Dictionary<string, object> claimData, Action<ClaimProgressiveJackpotResultModel> claimResultCallback, Action onClaimFailCallback)
        {
            _tiers.First(t => t.Tier == tier).CheckJackpot(claimData, claimResultCallback, onClaimFailCallback);
        }
        #endregion
    }

    /// <summary>
    /// Tracks one tier's last claim time and last winner. The feed grows with the time since the
    /// last claim, and a winner is reported in status only once per claim.
    /// </summary>
    public class JackpotTierMock
    {
        private static readonly string[] _winnerNames = { "John Doe", "Jennifer Doe", "Perico el de los palotes" };

        /// <summary>
        /// A tier can be claimed only once more than 30 seconds have passed since its last claim;
        /// msToSeconds turns elapsed milliseconds into seconds for the feed.
        /// </summary>
        const int blackoutSeconds = 30;
        const int msToSeconds = 1000;

        /// <summary>
        /// UnityEngine.Random.Range with int bounds excludes the maximum, so it returns 0, 1 or 2,
        /// and only 2 counts as a win: a 1-in-3 chance per status update.
        /// </summary>
        const int playerWonMagicNumber = 2;
        const int playerWonRandomMax = 3;


        /// <summary>
        /// Cycles through _winnerNames by modulo, so it can grow without bound while the index
        /// stays in range.
        /// </summary>
        int _lastWinnerIndex;
        DateTime _lastClaimTime;
        ProgressiveJackpotTierConfigModel _config;
        string _lastWinnerName;
        string _lastWinnerSent;
        DateTime _lastWinnerDateSent;

        public string Tier { get { return _config.Tier; } }
        /// <summary>
        /// Both the claim time and the last-sent date start at the config's StartDate, so no winner
        /// is reported before the first claim.
        /// </summary>
        public JackpotTierMock(ProgressiveJackpotTierConfigModel configModel)
        {
            _config = configModel;
            _lastClaimTime = _config.StartDate;
            _lastWinnerDateSent = _lastClaimTime;

        }

        public bool CanBeClaimed { get { return (DateTime.Now - _lastClaimTime).TotalSeconds > blackoutSeconds; } }

        /// <summary>
        /// A winner is reported only when its name differs from the last one sent and its claim
        /// time differs from the last sent date. Both are then recorded, so the next call reports
        /// no winner until another claim happens.
        /// </summary>
        public ProgressiveJackpotTierStatusModel GetStatus()
        {
            LogicUpdate();

            ProgressiveJackpotWinnerModel winner = null;
            if (_lastWinnerName != _lastWinnerSent && _lastWinnerDateSent != _lastClaimTime)
            {
                // Reported winners always carry an amount of 0.
                winner = new ProgressiveJackpotWinnerModel(_lastWinnerName, 0, _lastClaimTime);
                _lastWinnerSent = _lastWinnerName;
                _lastWinnerDateSent = _lastClaimTime;
            }

            return new ProgressiveJackpotTierStatusModel(_config.Tier, CurrentFeed, _lastClaimTime, DateTime.Now, winner);
        }

        void LogicUpdate()
        {
            //N so we can do 1/N
            int n = UnityEngine.Random.Range(0, playerWonRandomMax);
            if (n == playerWonMagicNumber)
            {
                _lastClaimTime = DateTime.Now;
                _lastWinnerName = _winnerNames[_lastWinnerIndex % _winnerNames.Length];
                ++_lastWinnerIndex;
            }
        }
        /// <summary>
        /// FeedRate is applied per second of time since the last claim, then truncated. Example:
        /// FeedRate 2.5 and 4,000 ms elapsed gives 2.5 × 4,000 / 1,000 = 10.
        /// </summary>
        public long CurrentFeed
        {
            get
            {
                TimeSpan timePlayed = (DateTime.Now - _lastClaimTime);
                return (long)System.Math.Truncate((_config.FeedRate * timePlayed.TotalMilliseconds) / msToSeconds);
            }
        }

        /// <summary>
        /// Returns the first match, in trigger order, where a pattern's symbol equals the trigger
        /// symbol and its winCoords count equals Ocurrences exactly; four coordinates do not match
        /// a five-occurrence trigger.
        /// </summary>
        public bool CheckWinningLines(List<object> winningLines, out Dictionary<string, object> winningCombination)
        {
            foreach (var winningTrigger in _config.Triggers)
            {
                // Each winning line is cast to a dictionary here, so a non-dictionary element
                // throws.
                foreach (Dictionary<string, object> wonLines in winningLines)
                {
                    if ((string)wonLines["symbol"] == winningTrigger.Symbol && ((List<object>)wonLines["winCoords"]).Count == winningTrigger.Ocurrences)
                    {
                        winningCombination = wonLines;
                        return true;
                    }

                }

            }

            winningCombination = null;
            return false;
        }

        /// <summary>
        /// Reads the spin nested at claimData["data"]["data"] with the same results/winData layout
        /// the slots service uses. Any missing key or failed cast lands in the catch and calls
        /// onClaimFailCallback. Approved is the line match result, and Locked is the blackout check
        /// at the moment the model is built.
        /// </summary>
        public void CheckJackpot(Dictionary<string, object> claimData, Action<ClaimProgressiveJackpotResultModel> claimResultCallback, Action onClaimFailCallback)
        {
            try
            {
                Dictionary<string, object> requestData = (Dictionary<string, object>)((Dictionary<string, object>)claimData["data"])["data"];
                Dictionary<string, object> win = (Dictionary<string, object>)((List<object>)requestData["results"])[0];
                Dictionary<string, object> winData = (Dictionary<string, object>)win["winData"];
                long winAmount = (long)winData["winAmount"];

                string gameID = requestData["gameId"].ToString();

                bool wonJackPot = false;
                Dictionary<string, object> winningCombination = null;
                if (winData["winPatterns"] != null)
                {
                    List<object> linesWon = (List<object>)winData["winPatterns"];
                    wonJackPot = CheckWinningLines(linesWon, out winningCombination);
                }

                long value = 0;
                if (wonJackPot)
                {

                    value = GetValue((int)requestData["tokensBet"]);

                    _lastClaimTime = DateTime.Now;
                    // Moving the sent date along with the claim time stops GetStatus from later
                    // reporting this local claim as a new winner.
                    _lastWinnerDateSent = _lastClaimTime;
                    _lastWinnerName = "Guest";
                }

                ClaimProgressiveJackpotResultModel model = new ClaimProgressiveJackpotResultModel(gameID, _config.Tier, _lastClaimTime, value, wonJackPot, !CanBeClaimed);
                claimResultCallback?.Invoke(model);
            }
            catch
            {
                onClaimFailCallback?.Invoke();
            }
        }

        /// <summary>
        /// Scales the seed by bet over minimum bet and adds the feed, then truncates. Example: bet
        /// 200, MinimumBet 100, Seed 5,000 and feed 37 gives 2 × 5,000 + 37 = 10,037.
        /// </summary>
        private long GetValue(long bet)
        {
            //floor{[(Selected bet / minBet) x seed value] + feed value}
            long value = (long)System.Math.Truncate(((double)((float)bet / (float)_config.MinimumBet) * (double)_config.Seed + (double)CurrentFeed));
            return value;
        }

        /// <summary>
        /// Resetting the claim time restarts CurrentFeed from zero and starts a new blackout;
        /// GetStatus reports the name once, provided it differs from the last one sent.
        /// </summary>
        public void SetWinner(string name)
        {
            _lastWinnerName = name;
            _lastClaimTime = DateTime.Now;
        }
    }
    #endregion
}
