/*
 * Builds the shared analytics payload pieces that the other aggregators merge into their events:
 * user and device identity, currency balances, a jackpot value, the player's current app location
 * and progression levels. Most getters build a new dictionary on each call, so callers can add
 * keys without touching other payloads. The location getter instead starts from the dictionary
 * supplied by the games aggregator. That aggregator is field-injected after construction, so the
 * location getter must not run from the constructor. The login type is a public field written by
 * other code and read whenever general datapoints are built.
 */
using System.Collections.Generic;
using Frame.Analytics;
using Frame.Authentication;
using Frame.Balance;
using Frame.Device;
using Frame.Orchestration;
using Frame.Progressions;
using Raltero.Modules.Games;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.Sublobby;
using Raltero.Services.ProgressiveJackpot;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
    public class GeneralDataAnalyticsAggregator
    {
		private IBalanceModel _balanceModel;
		private IGrandUser _grandUser;
		private IDeviceInfoService _deviceInfoService;
		private IAuthenticationService _authenticationService;
		private IProgressionsModel _progressionsModel;
		private ProgressionsConfig _progressionsConfig;
		private IProgressiveJackpotService _jackpotService;
		private readonly IOrchestrator _orchestrator;
		private ISublobbyActivationModel _sublobbyActivationModel;
		private IGameActivationModel _gameActivationModel;

        
        /// <summary>
        /// Field injection fills this only after the constructor has run, so it is null inside the
        /// constructor.
        /// </summary>
        [Inject] private IGamesAnalyticsAggregator _gamesAnalyticsAggregator;

		/// <summary>
		/// Stays null until other code assigns it, and until then login_type is sent as null.
		/// </summary>
		public string LastLoginType;
		
        /// <summary>
        /// Progression id for the second progression, reported as mm_level and mm_level_percentage.
        /// </summary>
        private const string MM_progressionID = "mm-gc3";

        /// <summary>
        /// The same string is passed as both the jackpot id and its tier.
        /// </summary>
        private const string MillionaireMachineJackpot = "millionaireMachine";
        private const string MillionaireMachineJackpotTier = "millionaireMachine";
        
        private const string LobbyLocation = "lobby";
        private const string MillionaireMachineLocation = "millionaire_machine";
        private const string SublobbyLocationSufix = "_sublobby";
        private const string GameLocation = "game";

		public GeneralDataAnalyticsAggregator(
			IBalanceModel balanceModel,
			IUserModel userModel,
			IDeviceInfoService deviceInfoService,
			IAuthenticationService authenticationService,
			IProgressionsModel progressionsModel,
			ProgressionsConfig progressionsConfig,
			IProgressiveJackpotService jackpotService,
            IOrchestrator orchestrator,
            ISublobbyActivationModel sublobbyActivationModel,
            IGameActivationModel gameActivationModel)
		{
			_balanceModel = balanceModel;
			_authenticationService = authenticationService;
			// Casting through object compiles whatever User's static type is, but it throws
			// InvalidCastException at construction if the runtime object does not implement
			// IGrandUser. The user object is captured once, so a later reassignment of
			// userModel.User is not seen.
			_grandUser = (IGrandUser)(object)userModel.User;
			_deviceInfoService = deviceInfoService;
			_progressionsModel = progressionsModel;
			_progressionsConfig = progressionsConfig;
			_jackpotService = jackpotService;
            _orchestrator = orchestrator;
            _sublobbyActivationModel = sublobbyActivationModel;
            _gameActivationModel = gameActivationModel;
		}

		public Dictionary<string, object> GetGeneralDatapoints()
		{
			// Add throws on a duplicate key, so each key below must stay unique within this
			// method.
			Dictionary<string, object> dataPoints = new Dictionary<string, object>();

			dataPoints.Add("user_id", _grandUser.Id);
			dataPoints.Add("platform", Application.platform);
			dataPoints.Add("operating_system", SystemInfo.operatingSystem);
			dataPoints.Add("language", Application.systemLanguage);
			dataPoints.Add("country", _deviceInfoService.GetDeviceInfo().Country);
			// BaseUtcOffset is the zone's standard offset and ignores daylight saving, so a UTC+1
			// zone reports 01:00:00 even in summer.
			dataPoints.Add("client_timezone", System.TimeZoneInfo.Local.BaseUtcOffset);
			dataPoints.Add("login_type", LastLoginType);

			return dataPoints;
		}

		public Dictionary<string, object> GetBalanceDatapoints()
		{
			Dictionary<string, object> dataPoints = new Dictionary<string, object>();

			dataPoints.Add("coins_balance", _balanceModel.GetBalance("token"));
			dataPoints.Add("mmachine_balance", _balanceModel.GetBalance("medallion"));

			return dataPoints;
		}
		
		public Dictionary<string, object> GetMillionaireMachineJackpotDataPoints()
		{
			Dictionary<string, object> dataPoints = new Dictionary<string, object>();

			dataPoints.Add("mmachine_jackpot", _jackpotService.GetJackpotValue(MillionaireMachineJackpot, MillionaireMachineJackpotTier));

			return dataPoints;
		}
		
		public Dictionary<string, object> GetAppLocationDataPoints()
		{
            // The indexer writes below overwrite any from_where already in this dictionary instead
            // of throwing as Add would.
            Dictionary<string, object> dataPoints = _gamesAnalyticsAggregator.GetGamesCommonDatapoints();

            // In the GAME state, from_where is set only while a game is active; otherwise whatever
            // the games dictionary holds is kept.
            if (_orchestrator.State == WelveTro.GrandState.GAME)
            {
                if (_gameActivationModel.IsInGame)
                {
                    dataPoints["from_where"] = _gameActivationModel.GameId;
                }
            }
            else
            {
                string locationString = string.Empty;
                // LOADING_GAME counts as still being in the sublobby, so a sublobby id of
                // "classic" gives "classic_sublobby".
                if (_orchestrator.State == WelveTro.GrandState.SUBLOBBY || _orchestrator.State == WelveTro.GrandState.LOADING_GAME)
                {
                    locationString = _sublobbyActivationModel.SublobbyId + SublobbyLocationSufix;
                }
                else if (_orchestrator.State == WelveTro.GrandState.MILLIONAIRE_MACHINE)
                { 
                    locationString = MillionaireMachineLocation;
                }
                else
                { 
                    // Every remaining orchestrator state is reported as the lobby.
                    locationString = LobbyLocation;
                }

                dataPoints["from_where"] = locationString;
            }
			
			return dataPoints;
		}
		
		public Dictionary<string, object> GetProgressionDatapoints()
		{
			Dictionary<string, object> dataPoints = new Dictionary<string, object>();
			
			// The null-conditional means a missing progression is still added, with a null value.
			// Each progression is looked up twice, once for level and once for percentage.
			dataPoints.Add("level", _progressionsModel.GetProgression(_progressionsConfig.DefaultId)?.Level);
			dataPoints.Add("level_percentage", _progressionsModel.GetProgression(_progressionsConfig.DefaultId)?.Percentage);
			dataPoints.Add("mm_level", _progressionsModel.GetProgression(MM_progressionID)?.Level);
			dataPoints.Add("mm_level_percentage", _progressionsModel.GetProgression(MM_progressionID)?.Percentage);
			
			return dataPoints;
		}
    }
}
