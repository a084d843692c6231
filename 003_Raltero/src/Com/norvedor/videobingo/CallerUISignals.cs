/*
 * Caller board UI signals: resetting an anticipation highlight, flagging an unavailable number,
 * and a board toggle carrying a bool.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{

	public class ResetBingoAnticipationHighlight : Signal<BingoAnticipationVO>
	{
	}

	public class HighlightNumberUnavailable : Signal<CalledCardNumberVO>
	{
	}

	public class OnCallerBoardToggle : Signal<bool>
	{

	}
}
