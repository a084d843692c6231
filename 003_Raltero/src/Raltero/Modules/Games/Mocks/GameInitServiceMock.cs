/*
 * Fetches a game's init data from the slots service and hands the returned data dictionary to the
 * caller's callback. Each request first logs in as a guest. It then calls init with just the game
 * id or, in the longer overload, initGame with a feature config key, device id, app version and
 * the session token. SEAMTools.ProcessResult receives the result with two delegates: one forwards
 * the data, and the other reruns the same request from the guest login onward.
 */
using System;
using System.Collections.Generic;

using Frame.Authentication;

using Raltero.Services.NetworkServices.Network;

using Modules.Game.Scripts.App;

using Seam.SDK.slots;
using Seam.SDK.slots.Result;
using Frame.ScreenManagement;
using Frame.Orchestration;
using Raltero.Services.NetworkServices;
using Frame.ScreenStack;

namespace Raltero.Modules.Games.Mocks
{
	public class GameInitServiceMock : IGameInitService
	{
		private IAuthenticationService _authenticationService;
		private IGameReconnectDialogService _gameReconnectDialogService;
		private SeamSlots _seamGameService;

		public GameInitServiceMock(IAuthenticationService authenticationService, IGameReconnectDialogService gameReconnectDialogService, Seam.SDK.ISeamService seamService)
		{
			_authenticationService = authenticationService;
			_gameReconnectDialogService = gameReconnectDialogService;
			// The slots client is fetched once here and reused by every request.
			_seamGameService = seamService.GetSeamSlotsClient (null);
		}

		public void RequestInitData (string gameID, Action<Dictionary<string, object>> OnInitCompleted)
		{
			// Every call, reruns included, starts with a guest login, and the slots call runs only
			// inside the login callback.
			_authenticationService.LoginAsGuestAsync(null, networkSession =>
				{
					Seam.SDK.slots.Path.InitPathObject pathObject = new Seam.SDK.slots.Path.InitPathObject
					{
						gameId = gameID
					};

					_seamGameService.init(pathObject, result =>
						{
							SEAMTools.ProcessResult<InitResult>(result, _gameReconnectDialogService, r =>
							{
								// Only the data part of the init response reaches the caller.
								OnInitCompleted.Invoke (r.SlotsV1InitResponseModel.data);
							}, () =>
							{
								this.RequestInitData(gameID, OnInitCompleted);
							}, "RequestInitData");
						}
					);
				}, null
			);
		}

		public void RequestInitData (string gameID, Action<Dictionary<string, object>> OnInitCompleted, string featureConfigKey, string deviceId, string appVersion)
		{
			_authenticationService.LoginAsGuestAsync (null, networkSession =>
			{
				// The context dictionary sends the device id and app version under the keys
				// deviceId and appVersion.
				Seam.SDK.slots.Model.SlotsV1InitModel initModel = new Seam.SDK.slots.Model.SlotsV1InitModel
				{
					featureConfigKey = featureConfigKey,
					context = new Dictionary<string, object>
					{
						{"deviceId", deviceId},
						{"appVersion", appVersion}
					}
				};

				Seam.SDK.slots.Path.InitGamePathObject pathObject = new Seam.SDK.slots.Path.InitGamePathObject
				{
					gameId = gameID
				};

				// The session token is read when the login callback runs, not when RequestInitData
				// was called.
				_seamGameService.initGame (initModel, pathObject, _authenticationService.CurrentSession.SessionToken, result =>
				{
					SEAMTools.ProcessResult<InitGameResult> (result, _gameReconnectDialogService, r =>
					{
						OnInitCompleted.Invoke (r.SlotsV1InitResponseModel.data);
					}, () =>
					{
						// The rerun passes all five arguments again, so a repeated request asks
						// for the same feature config and context.
						this.RequestInitData (gameID, OnInitCompleted, featureConfigKey, deviceId, appVersion);
					}, "RequestInitData");
				});
			}, null);
		}
	}
}
