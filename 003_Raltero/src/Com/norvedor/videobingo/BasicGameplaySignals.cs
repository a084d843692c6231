/*
 * Declares the core round signals: ball calling, game start, card readiness, daubs with their
 * valid and invalid outcomes, bingo anticipation highlights, and bingo and its animations. Each is
 * an empty Signal subclass, so any payload comes only from its generic arguments.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class StartBallCallerSignal : Signal
	{

	}

	public class OnBingoNumberCallSignal : Signal<BingoNumber>
	{

	}

	public class StartGameSignal : Signal
	{
	}

	public class OnClickPlayBingo : Signal
	{

	}

	public class ToggleCallerBoard : Signal
	{
	}

	public class OnCardsReady : Signal
	{
	}

	public class OnDaub : Signal<DaubVO>
	{
	}

	public class OnValidDaub : Signal<DaubVO>
	{
	}

	public class OnInvalidDaub : Signal<DaubVO>
	{
	}

	public class OnAutoDaub : Signal<ENUM_DAUB_TYPE>
	{
	}

	public class HighlightBingoAnticipation : Signal<BingoAnticipationVO>
	{
	}

	public class RemoveBingoAnticipationHighlight : Signal<BingoAnticipationVO>
	{
	}

	public class RemoveHighlightNumberUnavailable : Signal<CalledCardNumberVO>
	{
	}

	public class OnBingo : Signal<int>
	{
	}

	public class PlayBingoAnimation : Signal<int>
	{
	}

	public class OnPlayBingoAnimation : Signal<int, int>
	{
	}
}
