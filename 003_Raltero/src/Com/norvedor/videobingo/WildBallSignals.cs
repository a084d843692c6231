/*
 * Wild ball flow signals: start, a selection carrying an int, a confirm request, a confirmed
 * notice and completion, plus highlight add and remove signals carrying a WildBallSelectionVO.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{

	public class WildBallStartSignal : Signal
	{

	}

	public class WildBallSelectionSignal : Signal<int>
	{

	}

	public class WildBallConfirmSignal : Signal
	{

	}

	public class WildBallConfirmedSignal : Signal
	{

	}

	public class WildBallCompleteSignal : Signal
	{

	}

	public class HighlightWildBallSelection : Signal<WildBallSelectionVO>
	{

	}

	public class RemoveHighlightWildBallSelection : Signal<WildBallSelectionVO>
	{

	}
}
