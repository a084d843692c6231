/*
 * Sequence task that fills a configured message template with prize wheel and bet values. It shows
 * the result on the message display picked by id and completes at once. The config lists which
 * value goes into each numbered placeholder: the argument at position i replaces every {i} in the
 * template.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Sequences;
using Raltero.Slots.Utils;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Model;
using UnityEngine;


namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Tasks
{
    [SPKTask("DisplayPrizeWheelMessage", Description = "Will display a message with specific values for WOF Classic to a MessageDisplayPresenter specified by id")]
    [SPKParameter("Config", typeof(DisplayPrizeWheelMessageVO))]
    public class DisplayPrizeWheelMessageTask : AbstractTask
    {
        private readonly IMessageDisplayExecutor _messageDisplayExecutor;
        private readonly DisplayPrizeWheelMessageVO _displayPrizeWheelMessageVo;
        private readonly IPrizeWheelModel _prizeWheelModel;
        private readonly IBetModel _betModel;

        public DisplayPrizeWheelMessageTask(DisplayPrizeWheelMessageVO displayPrizeWheelMessageVo, IMessageDisplayExecutor messageDisplayExecutor, IPrizeWheelModel prizeWheelModel, IBetModel betModel)
        {
            _messageDisplayExecutor = messageDisplayExecutor;
            _displayPrizeWheelMessageVo = displayPrizeWheelMessageVo;
            _prizeWheelModel = prizeWheelModel;
            _betModel = betModel;
        }

        public override void Execute()
        {
            var messageToDisplay = BuildMessage(_displayPrizeWheelMessageVo.message); 
            _messageDisplayExecutor.Show(messageToDisplay, _displayPrizeWheelMessageVo.id);
            Complete();
        }

        /// <summary>
        /// Replacement is plain text substitution, not string.Format, so other braces in the
        /// template are left alone and a placeholder may appear several times.
        /// </summary>
        private string BuildMessage(string message)
        {
            var index = 0;
            
            foreach (var messageArgument in _displayPrizeWheelMessageVo.arguments)
            {
                // Example: the template "{0}x pays {1}" with arguments [PRIZE_MULTIPLIER,
                // PRIZE_WIN] and a current multiplier of 3 becomes "3x pays " followed by the
                // formatted prize.
                switch (messageArgument)
                {
                    case PrizeWheelMessageArgument.PRIZE_MULTIPLIER: message = ReplaceArgument(message, index, _prizeWheelModel.CurrentMultiplier.ToString());
                        break;
                    case PrizeWheelMessageArgument.LINE_BET:
                        // The line bet is the total bet divided by the number of lines, cast to
                        // long before coin formatting.
                        message = ReplaceArgument(message, index, FormattingTools.FormatCoins((long)(_betModel.CurrentTotalBet / WofClassicValues.NUMBER_OF_LINES), _displayPrizeWheelMessageVo.payFormat));
                        break;
                    case PrizeWheelMessageArgument.PRIZE_WIN: 
                        message = ReplaceArgument(message, index, FormattingTools.FormatCoins(_prizeWheelModel.CurrentPrizeWheelSpin.prize, _displayPrizeWheelMessageVo.payFormat));
                        break;
                    case PrizeWheelMessageArgument.PRIZES_REMAINING: message = ReplaceArgument(message, index, _prizeWheelModel.PrizesRemaining.ToString());
                        break;
                    // Unlike the other amounts, the total win is written as a raw number without
                    // coin formatting.
                    case PrizeWheelMessageArgument.TOTAL_WIN: message = ReplaceArgument(message, index, _prizeWheelModel.TotalWin.ToString());
                        break;
                }
              
                // The index advances for every entry, including any argument the switch does not
                // handle, so positions stay aligned with the placeholders.
                index++;
            }

            return message;
        }

        private string ReplaceArgument(string message, int index, string value)
        {
            return message.Replace("{" + index + "}", value);
        }
    }

    [Serializable]
    public class DisplayPrizeWheelMessageVO
    {
        [SerializeField]
        public string id;
        [SerializeField]
        public string message;
        [SerializeField]
        public List<PrizeWheelMessageArgument> arguments = new List<PrizeWheelMessageArgument>();
        [SerializeField]
        public CoinFormat payFormat;
    } 
}
