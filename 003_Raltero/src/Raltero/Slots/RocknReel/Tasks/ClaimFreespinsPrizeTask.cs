/*
 * Claims the free-spins prize for the current spin. Execute reads the freespinPrize entry from the
 * spin's options and sends it, with its hash, to the claim service. The task completes only when
 * the success callback runs, and the response text is ignored.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Raltero.Modules.Games;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Parsers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.RocknReel.Tasks
{
    [SPKTask("RocknReel.ClaimFreespinsPrize", Description = "Notifies the server that user chose freespins prize.")]
    public class ClaimFreespinsPrizeTask : AbstractTask
    {
        private readonly IGameSlotsClaimService claimService;
        private readonly RemoteConfigVO remoteConfig;
        private readonly ISpinDataProvider spinDataProvider;


        public ClaimFreespinsPrizeTask(
            IGameSlotsClaimService claimService,
            RemoteConfigVO remoteConfig,
            ISpinDataProvider spinDataProvider)
        {
            this.claimService = claimService;
            this.remoteConfig = remoteConfig;
            this.spinDataProvider = spinDataProvider;
        }

        public override void Execute()
        {
            // The hash is read straight from the prize entry and sent along with it. If the
            // options value is not a Dictionary<string, object>, the cast yields null and the
            // indexer throws.
            var prizeData = (spinDataProvider.CurrentSpinResult.GameSpecificValues["options"] as Dictionary<string, object>)
                [RocknReelGameKeys.freespinPrize.ToString()] as Dictionary<string, object>;
            
            claimService.ClaimRequest(remoteConfig.GameId, prizeData, ParserTypes.Basic<string>(prizeData, "hash"),  
                OnClaimSuccess); 
        }
        
        
        private void OnClaimSuccess(string response)
        {
            Complete();
        }
    }
}
