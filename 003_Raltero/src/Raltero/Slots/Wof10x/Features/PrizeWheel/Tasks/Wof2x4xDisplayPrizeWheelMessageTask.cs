/*
 * Builds a prize wheel message from a configured template, shows it on the message display with
 * the configured id, then completes. Each entry in the VO's arguments list picks a value from the
 * prize wheel model or the bet model. The entry's position in that list decides which {n}
 * placeholder it fills. Placeholders are swapped by plain string replacement, not string.Format,
 * so stray braces or unfilled placeholders stay in the text.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Sequences;
using Raltero.Slots.Utils;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;
using UnityEngine;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Tasks
{
    [SPKTask("Wof10xDisplayPrizeWheelMessage", Description = "Will  a message with specific values for WOF Classic to a MessageDisplayPresenter specified by id")]
    [SPKParameter("Config", typeof(Wof2x4xDisplayPrizeWheelMessageVO))]
    public class Wof2x4xDisplayPrizeWheelMessageTask : AbstractTask
    {
        private readonly IMessageDisplayExecutor _messageDisplayExecutor;
        private readonly Wof2x4xDisplayPrizeWheelMessageVO _displayPrizeWheelMessageVo;
        private readonly Wof2x4xIPrizeWheelModel _prizeWheelModel;
        private readonly IBetModel _betModel;
        
        public Wof2x4xDisplayPrizeWheelMessageTask(Wof2x4xDisplayPrizeWheelMessageVO displayPrizeWheelMessageVo, IMessageDisplayExecutor messageDisplayExecutor, Wof2x4xIPrizeWheelModel prizeWheelModel, IBetModel betModel)
        {
            _messageDisplayExecutor = messageDisplayExecutor;
            _displayPrizeWheelMessageVo = displayPrizeWheelMessageVo;
            _prizeWheelModel = prizeWheelModel;
            _betModel = betModel;
        }

        public override void Execute()
        {
            string modifiedMessage = BuildMessage(_displayPrizeWheelMessageVo.message);

            _messageDisplayExecutor.Show(modifiedMessage, _displayPrizeWheelMessageVo.id);
            Complete();
        }

        private string BuildMessage(string message)
        {
            int index = 0;
            // Example: arguments [PRIZE_MULTIPLIER, PRIZES_REMAINING] with the template "{0}x, {1}
            // left" and values 3 and 2 give "3x, 2 left". The index advances for every entry, even
            // one matching no case, whose placeholder is then left unreplaced.
            foreach (var argument in _displayPrizeWheelMessageVo.arguments)
            {
                switch (argument)
                {
                    case Wof2x4xPrizeWheelMessageArgument.PRIZE_MULTIPLIER:
                        message = ReplaceArgument(message, index, _prizeWheelModel.CurrentMultiplier.ToString());
                        break;
                    case Wof2x4xPrizeWheelMessageArgument.LINE_BET:
                        // This case uses the total bet, cast to long, formatted with payFormat.
                        message = ReplaceArgument(message,index, ((long)_betModel.CurrentTotalBet).FormatCoins(_displayPrizeWheelMessageVo.payFormat));
                        break;
                    case Wof2x4xPrizeWheelMessageArgument.PRIZE_WIN:
                        message = ReplaceArgument(message, index, _prizeWheelModel.CurrentPrizeWheelSpin.prize.FormatCoins(_displayPrizeWheelMessageVo.payFormat));
                        break;
                    // PRIZES_REMAINING and TOTAL_WIN use plain ToString, so payFormat does not
                    // apply to them.
                    case Wof2x4xPrizeWheelMessageArgument.PRIZES_REMAINING:
                        message = ReplaceArgument(message, index, _prizeWheelModel.PrizesRemaining.ToString());
                        break;
                    case Wof2x4xPrizeWheelMessageArgument.TOTAL_WIN:
                        message = ReplaceArgument(message, index, _prizeWheelModel.TotalWin.ToString());
                        break;
                }

                index++;
            }

            return message;
        }

        private string ReplaceArgument(string message, int index, string value)
        {
            // String.Replace substitutes every occurrence, so a placeholder that appears twice
            // gets the same value both times.
            return message.Replace("{" + index + "}", value);
        }
    }
}
