/*
 * Claims the coin prize offered with the current spin result and rolls the win box up to include
 * it. Execute reads the coin-prize entry from the spin's options, checks it and sends a claim. The
 * success callback credits the token balance, starts a tween and completes the task at once.
 * OnTick then keeps advancing the roll-up on the ticker until the tween ends, and then
 * unsubscribes itself.
 */
using System.Collections.Generic;
using Raltero.Modules.Games;
using Raltero.Services.NetworkServices;
using Raltero.Slots.Animation;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Parsers;
using Raltero.Slots.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace Raltero.Slots.RocknReel.Tasks
{
    [SPKTask("RocknReel.ClaimCoinPrize", Description = "Notifies the server that user chose coins prize." +
                                              "Adds coin prize to the player balance and rolls up the win box meter.")]
    [SPKParameter("Roll up duration", typeof(float), Index = 0)]
    public class ClaimCoinPrizeTask : AbstractTask
    {
        private readonly float rollUpDuration;
        private readonly IGameSlotsClaimService claimService;
        private readonly RemoteConfigVO remoteConfig;
        private readonly ISpinDataProvider spinDataProvider;
        private readonly IBalanceModel wagerProxy;
        private readonly IWinDataProvider winDataProvider;
        private readonly IWinBoxExecutor winBoxExecutor;
        private readonly ITicker ticker;


        /// <summary>
        /// Parsed in Execute and kept so the success callback can credit and show the same offer.
        /// </summary>
        private PrizeHashValue coinsPrize;
        private long finalWinAmount;
        private Utils.BetweenExtensions.LongTween winAmountTween;
        
        public ClaimCoinPrizeTask(
            float rollUpDuration, 
            IGameSlotsClaimService claimService, 
            RemoteConfigVO remoteConfig, 
            ISpinDataProvider spinDataProvider, 
            IBalanceModel wagerProxy, 
            IWinDataProvider winDataProvider,
            IWinBoxExecutor winBoxExecutor,
            ITicker ticker)
        {
            this.rollUpDuration = rollUpDuration;
            this.claimService = claimService;
            this.remoteConfig = remoteConfig;
            this.spinDataProvider = spinDataProvider;
            this.winDataProvider = winDataProvider;
            this.winBoxExecutor = winBoxExecutor;
            this.wagerProxy = wagerProxy;
            this.ticker = ticker;
        }

        public override void Execute()
        {
            // If the options value is not a Dictionary<string, object>, the as cast yields null
            // and the indexer throws.
            var prizeData = (spinDataProvider.CurrentSpinResult.GameSpecificValues["options"] as Dictionary<string, object>)
                [RocknReelGameKeys.coinPrize.ToString()] as Dictionary<string, object>;
            coinsPrize = new PrizeHashValue
            {
                hash = ParserTypes.Basic<string>(prizeData, "hash"),
                id = ParserTypes.Basic<string>(prizeData, "id"),
                offer = ParserTypes.Basic<long>(prizeData, "offer")
            };

            // A valid prize has a non-empty id and hash and a positive offer. An invalid prize is
            // logged, and the task completes without claiming or crediting anything.
            if (coinsPrize.IsValid)
            {
                // The raw prize dictionary and its hash go to the claim service. Only a success
                // callback is passed, so the task completes from OnClaimSuccess.
                claimService.ClaimRequest(remoteConfig.GameId, prizeData, coinsPrize.hash,
                    OnClaimSuccess); 
            }
            else
            {
                UnityEngine.Debug.LogErrorFormat("Coins prize is invalid: '{0}'", coinsPrize);
                Complete();
            }
            
        }
        
        /// <summary>
        /// Credits the balance first and completes without waiting for the roll-up, so later tasks
        /// run while the meter is still counting. For example, a TotalWin of 500 and an offer of
        /// 200 tween from 500 to 700 over rollUpDuration seconds.
        /// </summary>
        private void OnClaimSuccess(string response)
        {
            
            wagerProxy.AddToBalance(coinsPrize.offer, BalanceType.token);
            finalWinAmount = winDataProvider.TotalWin + coinsPrize.offer;
            winAmountTween = new Utils.BetweenExtensions.LongTween(winDataProvider.TotalWin, finalWinAmount, rollUpDuration);
            ticker.SecondsTicked += OnTick;
            Complete();
        }
        
        private void OnTick(float deltaTime)
        {
            winAmountTween.Update(deltaTime); 
            winBoxExecutor.ShowWinAmount(winAmountTween.Value);
            
            // The last tick writes finalWinAmount exactly, so the meter ends on the true total.
            // The handler then detaches itself and drops the tween.
            if (!winAmountTween.Running)
            {
                winBoxExecutor.ShowWinAmount(finalWinAmount);
                ticker.SecondsTicked -= OnTick;
                winAmountTween = null;
            }
                
        }
    }
}
