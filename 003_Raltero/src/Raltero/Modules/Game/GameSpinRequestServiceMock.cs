/*
 * Sends a slot spin request to the slots client taken from the injected seam service and passes
 * the response data back to the caller. RequestSpin builds a request model from the incoming
 * SpinRequestMessage through CreateSlotsSpinRequestModel. It then calls spin with a path holding
 * the message's game id and the current session token, and hands the result to
 * SEAMTools.ProcessResult with two callbacks. The first callback delivers the response data to the
 * per-call callback and then to the OnSpinResponse event. The second callback sends the same
 * message again through RequestSpin.
 */
using System;
using System.Collections.Generic;
using ConnectionModules.GameConnection.TestResources;
using Frame.Authentication;
using Frame.Logger;
using Frame.Networking;
using Frame.Networking.ConnectionProxy;
using Frame.ScreenManagement;
using Raltero.GameIntegration.MessageBus.GameToAppMessages;
using Raltero.GameIntegration.MessageBus.ResultMessages;
using Raltero.Modules.BootstrapBasic.Authentication;
using Raltero.Modules.BootstrapBasic.Utils;
using Raltero.Modules.Games;
using Raltero.Modules.UIService.Popups;
using IGames;
using Modules.Game.Scripts.App;
using Newtonsoft.Json;
using Seam.SDK;
using slots = Seam.SDK.slots;

namespace Raltero.Modules.Game
{
    public class GameSpinRequestServiceMock : IGameSpinRequestService
    {
        /// <summary>
        /// Raised after the per-call callback on each successful spin, with the same data
        /// dictionary; the invoke is null-checked, so the event may have no subscribers.
        /// </summary>
        public event Action<Dictionary<string, object>> OnSpinResponse;
        
        private IAuthenticationService _authenticationService;
        private IGameReconnectDialogService _gameReconnectDialogService;
        private slots.SeamSlots _seamGameService;

        public GameSpinRequestServiceMock(IAuthenticationService authenticationService,
            IGameReconnectDialogService gameReconnectDialogService, ISeamService seamService)
        {
            _authenticationService = authenticationService;
            _gameReconnectDialogService = gameReconnectDialogService;
            // The slots client is created once here, with a null argument, and reused for every
            // spin made by this instance.
            _seamGameService = seamService.GetSeamSlotsClient(null);
        }
        
        /// <summary>
        /// The parameter named OnSpinResponse hides the event of the same name, so inside this
        /// method the bare name is the per-call callback and this.OnSpinResponse is the event. The
        /// callback is invoked without a null check, so callers have to pass one.
        /// </summary>
        public virtual void RequestSpin(SpinRequestMessage message, Action<Dictionary<string, object>> OnSpinResponse)
        {
            slots.Model.SlotsV1SpinRequestModel reqModel = CreateSlotsSpinRequestModel(message);
            slots.Path.SpinPathObject path = new slots.Path.SpinPathObject { gameId = message.GameID };
            _seamGameService.spin(reqModel, path, _authenticationService.CurrentSession.SessionToken, (result) =>
            {
                SEAMTools.ProcessResult(result, _gameReconnectDialogService,
                    response =>
                    {
                        OnSpinResponse(response.SlotsV1SpinResponseModel.data);
                        this.OnSpinResponse?.Invoke(response.SlotsV1SpinResponseModel.data);
                    },
                    () =>
                    {
                        // Re-enters RequestSpin with the unchanged message and callback, which
                        // builds a new request model and reads the session token again; each time
                        // this branch runs, a full new request is sent.
                        RequestSpin(message, OnSpinResponse);
                    }, null, true, null);
            });
        }

        /// <summary>
        /// Copies only the properties the message reports through HasProperty; any that are absent
        /// keep the model's defaults. The key "ba" fills betAmount and "additionalArgs" fills
        /// forceOutcome. Each value is cast directly to the field's type.
        /// </summary>
        private slots.Model.SlotsV1SpinRequestModel CreateSlotsSpinRequestModel(SpinRequestMessage spinRequestMessage)
        {
            var reqModel = new slots.Model.SlotsV1SpinRequestModel();

            if (spinRequestMessage.HasProperty("baseBet"))
            {
                reqModel.baseBet = (int) spinRequestMessage.GetProperty("baseBet");
            }

            if (spinRequestMessage.HasProperty("ba"))
            {
                reqModel.betAmount = (int) spinRequestMessage.GetProperty("ba");
            }

            if (spinRequestMessage.HasProperty("coinValue"))
            {
                reqModel.coinValue = (int) spinRequestMessage.GetProperty("coinValue");
            }

            if (spinRequestMessage.HasProperty("additionalArgs"))
            {
                reqModel.forceOutcome = (Dictionary<string, object>) spinRequestMessage.GetProperty("additionalArgs");
            }
            return reqModel;
        }
    }
}
