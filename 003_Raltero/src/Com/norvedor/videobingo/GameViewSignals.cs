/*
 * Screen-switch signals in two groups: requests to show the wager screen, main game, metagame or
 * puzzle progression, and On notices for the wager screen, main game, metagame and a return to
 * bingo. None of them carries a payload.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class ShowWagerScreen : Signal
    {

    }

    public class ShowMainGame : Signal
    {

    }

    public class ShowMetaGame : Signal
    {
    }

	public class ShowPuzzleProgression : Signal
	{
	}

	public class OnShowWagerScreen : Signal
    {
    }

    public class OnBackToBingo : Signal
    {

    }

    public class OnShowMainGame : Signal
    {
    }

    public class OnShowMetaGame : Signal
    {
    }
}
