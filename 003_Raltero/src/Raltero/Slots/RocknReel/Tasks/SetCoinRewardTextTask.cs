/*
 * Shows the current spin's coin-prize amount in a message view. Execute reads the coinPrize entry
 * from the spin's options and formats messageText with the offer. It shows the result through the
 * message display executor under messageViewID and completes at once.
 */
using System.Collections.Generic;
using Raltero.Modules.Games;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Parsers;
using Raltero.Slots.Utils;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.RocknReel.Tasks
{
    [SPKTask("RocknReel.SetCoinRewardText")]
    [SPKParameter("Message view ID", typeof(string), Index = 0)]
    [SPKParameter("Message text", typeof(string), Index = 1)]
    public class SetCoinRewardTextTask : AbstractTask
    {
        private string messageViewID;
        private string messageText;

        private readonly ISpinDataProvider spinDataProvider;
        private readonly IMessageDisplayExecutor messageDisplayExecutor;

        public SetCoinRewardTextTask(string messageViewID, string messageText, 
            ISpinDataProvider spinDataProvider,
            IMessageDisplayExecutor messageDisplayExecutor)
        {
            this.messageViewID = messageViewID;
            this.messageText = messageText;
            this.spinDataProvider = spinDataProvider;
            this.messageDisplayExecutor = messageDisplayExecutor;
            
        }
        
        public override void Execute()
        {
            var prizeData = (spinDataProvider.CurrentSpinResult.GameSpecificValues["options"] as Dictionary<string, object>)
                [RocknReelGameKeys.coinPrize.ToString()] as Dictionary<string, object>;
            // Only offer is used. The hash and id are parsed but not checked, so an offer of 0 is
            // still shown.
            var coinsPrize = new PrizeHashValue
            {
                hash = ParserTypes.Basic<string>(prizeData, "hash"),
                id = ParserTypes.Basic<string>(prizeData, "id"),
                offer = ParserTypes.Basic<long>(prizeData, "offer")
            };

            // The formatted coin amount replaces {0} in messageText; for example, 'You won {0}!'
            // gets the FormatCoins result for the offer. string.Format throws if the text refers
            // to a placeholder index above 0.
            var formattedText = string.Format(messageText, FormattingTools.FormatCoins(coinsPrize.offer));
            messageDisplayExecutor.Show(formattedText, messageViewID);
            Complete();
        }
    }
}
