/*
 * Base for sequence tasks that fill a configured message template with game values and send it to
 * a message view. Execute builds the text from the DisplayMessageVO and passes it, with the view
 * id, to the subclass's DisplayMessage. It then completes at once, so the task never waits for the
 * display. Placeholders are positional: the n-th entry in the arguments list replaces every "{n}"
 * in the text.
 */
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Utils;

namespace Raltero.Slots.MessageDisplay.Tasks
{
    public abstract class BaseDisplayMessageTask : AbstractTask
    {
        protected readonly IMessageDisplayExecutor _messageDisplayExecutor;
        protected readonly DisplayMessageVO _displayMsgVO;
        private readonly IFreeSpinsModel _freeSpinsModel;
        protected readonly IWinDataProvider _winDataProvider;

        protected BaseDisplayMessageTask(DisplayMessageVO displayMsgVo, IMessageDisplayExecutor messageDisplayExecutor, IFreeSpinsModel freeSpinsModel, IWinDataProvider winDataProvider)
        {
            _messageDisplayExecutor = messageDisplayExecutor;
            _displayMsgVO = displayMsgVo;
            _freeSpinsModel = freeSpinsModel;
            _winDataProvider = winDataProvider;
        }
        
        public override void Execute()
        {
            DisplayMessage(_displayMsgVO.id, BuildMessage(_displayMsgVO.message));
            Complete();
        }

        /// <summary>
        /// Each argument's place in the list is its placeholder index. The index still advances for
        /// an argument with no case below, which leaves that placeholder as written. Example: with
        /// arguments [FREESPINS_CURRENT, FREESPINS_TOTAL], the text "Spin {0} of {1}", a total of
        /// 10 and 8 remaining, the result is "Spin 3 of 10".
        /// </summary>
        protected string BuildMessage(string message)
        {
            var replacementIndex = 0;
            foreach (var arg in _displayMsgVO.arguments)
            {
                switch (arg)
                {
                    case MessageArgument.FREESPINS_TOTAL:
                        message = ReplaceArgument(message, replacementIndex,
                            _freeSpinsModel.TotalFreeSpins.ToString());
                        break;
                    case MessageArgument.FREESPINS_CURRENT:
                        // The current spin number starts at 1: with a total of 10, remaining 10
                        // gives 1 and remaining 1 gives 10.
                        message = ReplaceArgument(message, replacementIndex,
                            (_freeSpinsModel.TotalFreeSpins - _freeSpinsModel.RemainingFreeSpins + 1).ToString());
                        break;
                    case MessageArgument.FREESPINS_AWARDED:
                        message = ReplaceArgument(message, replacementIndex,
                            _freeSpinsModel.FreeSpinsAwarded.ToString());
                        break;
                    case MessageArgument.RUNNING_TOTAL_WIN:
                        message = ReplaceArgument(message, replacementIndex,
                            FormattingTools.FormatCoins(_freeSpinsModel.GetRunningTotalWin()));
                        break;
                    case MessageArgument.TOTAL_WIN:
                        message = ReplaceArgument(message, replacementIndex,
                            FormattingTools.FormatCoins(_winDataProvider.TotalWin));
                        break;
                    case MessageArgument.SAVED_TOTAL_WIN:
                        message = ReplaceArgument(message, replacementIndex,
                            FormattingTools.FormatCoins(_winDataProvider.SavedTotalWin));
                        break;
                    case MessageArgument.WIN_LINES_COUNT:
                        message = ReplaceArgument(message, replacementIndex,
                            _winDataProvider.GetWinLineCount().ToString());
                        break;
                }
                replacementIndex++;
            }
            return message;
        }

        private string ReplaceArgument(string message, int index, string value)
        {
            // The interpolated "{{{index}}}" becomes the literal "{0}", "{1}" and so on, and
            // string.Replace swaps every occurrence of it.
            return message.Replace($"{{{index}}}", value);
        }

        /// <summary>
        /// Subclasses choose which IMessageDisplayExecutor call shows the finished text.
        /// </summary>
        protected abstract void DisplayMessage(string id, string message);
    }
}
