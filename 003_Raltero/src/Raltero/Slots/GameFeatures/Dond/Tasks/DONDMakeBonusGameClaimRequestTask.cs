/*
 * Sequence task that submits the player's final deal as a claim. It copies offer, openCases,
 * phaseId and phaseNumber from the controller's FinalDeal into a dictionary. It sends that
 * dictionary with the configured game id and the deal's hash to the claim service. On success, the
 * claim model records the reply message and the offer, and only then does the task complete.
 */
using System.Collections.Generic;
using Raltero.Modules.Games;
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameFeatures.Dond.Models;
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDMakeBonusGameClaimRequest")]
    public class DONDMakeBonusGameClaimRequestTask : AbstractTask
    {
        private readonly DondClaimModel _claimModel;
        private readonly IGameSlotsClaimService _gameClaimService;
        private readonly RemoteConfigVO _config;
        private readonly DondMiniGameController _dondMiniGameController;

        private DONDMakeBonusGameClaimRequestTask(RemoteConfigVO config, DondClaimModel claimModel, IGameSlotsClaimService gameClaimService,
            DondMiniGameController dondMiniGameController)
        {
            _config = config;
            _claimModel = claimModel;
            _gameClaimService = gameClaimService;
            _dondMiniGameController = dondMiniGameController;
        }

        public override void Execute()
        {
            var finalDeal = _dondMiniGameController.FinalDeal;
            
            // The hash is not put in this dictionary; it goes to ClaimRequest as a separate
            // argument.
            var phase = new Dictionary<string, object>();
            phase.Add("offer", finalDeal.offer);
            phase.Add("openCases", finalDeal.openCases);
            phase.Add("phaseId", finalDeal.phaseId);
            phase.Add("phaseNumber", finalDeal.phaseNumber);
            
            // Only a success handler is passed, so the task completes only if the claim service
            // reports success.
            _gameClaimService.ClaimRequest(_config.GameId, phase, finalDeal.hash, OnSuccess);
        }

        private void OnSuccess(string message)
        {
            // FinalDeal is read again at callback time, so the offer recorded is whatever the
            // controller holds when the reply arrives.
            _claimModel.Claim(message, _dondMiniGameController.FinalDeal.offer);
            Complete();
        }
    }
}
