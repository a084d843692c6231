/*
 * FTUE signals for the daub and swipe tutorials with their dialog data, a bool that turns swiping
 * on or off, and a swipe-complete notice.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class ShowMainGameDaubFTUE : Signal<FTUEDialogVO>
	{
	}

	public class ShowMainGameSwipeFTUE : Signal<FTUEDialogVO>
	{
	}

	public class ToggleSwipe : Signal<bool>
	{
	}

	public class FTUESwipeCardsCompleteSignal : Signal
	{
	}
}
