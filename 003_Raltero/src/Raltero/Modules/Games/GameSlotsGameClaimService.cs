/*
 * Sends a slot claim to the game backend through a client built once from environment settings,
 * authorising it with the current session token. SEAMTools.ProcessResult decides between success
 * and retry. On success the response JSON goes to the caller's callback. On retry the same claim
 * is sent again.
 */
using System.Collections.Generic;
using Frame.ScreenManagement;
using Seam.SDK.Core;
using Seam.SDK.slots;
using Seam.SDK.slots.Model;
using Seam.SDK.slots.Path;
using Seam.SDK.slots.Result;

namespace Raltero.Modules.Games
{
    public class GameSlotsGameClaimService : IGameSlotsClaimService
    {
        readonly SeamSlots _seamGameService;
        private readonly Frame.Authentication.IAuthenticationService _networkUserService;
        private readonly global::Modules.Game.Scripts.App.IGameReconnectDialogService _reconnectDialogService;

        /// <summary>
        /// The constructor is private, so instances are expected to come from the container
        /// binding. The SDK client is built once here from the injected environment and options.
        /// </summary>
        GameSlotsGameClaimService(Frame.Authentication.IAuthenticationService userService, global::Modules.Game.Scripts.App.IGameReconnectDialogService reconnectDialogService, Seam.SDK.SeamEnvironment environment, SeamOptions options)
        {
            _networkUserService = userService;
            _reconnectDialogService = reconnectDialogService;

            _seamGameService = SeamSlotsClient.Builder()
                .Build(environment.region, environment.stage, environment.endPoint, environment.appId,
                    environment.appSecret, environment.userSecret, options);
        }

        public void ClaimRequest(string gameid, Dictionary<string, System.Object> claim, string hash, System.Action<string> onSuccess)
        {
            var claimModel = new SlotsV1ClaimRequestModel();
            claimModel.claim = claim;
            claimModel.claimHash = hash;
            var pathObject = new ClaimPathObject();
            pathObject.gameId = gameid;
            // The session token is read on every call, so a retry picks up whatever session is
            // current at that moment.
            _seamGameService.claim(claimModel, pathObject, _networkUserService.CurrentSession.SessionToken, result =>
            {
                Frame.Networking.SEAMTools.ProcessResult(result, _reconnectDialogService, (ClaimResult r) =>
                {
                    onSuccess(r.getResponseJson);
                }, () =>
                {
                    //retry
                    ClaimRequest(gameid, claim, hash, onSuccess);
                });
            });
        }
    }
}
