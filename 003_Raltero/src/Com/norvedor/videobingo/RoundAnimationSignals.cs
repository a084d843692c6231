/*
 * Round animation signals: game over and end calls carry GameOverDataVO, while game start, card
 * setup and reloading the last states share GameStartDataVO.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class PlayGameOverAnimSignal : Signal<GameOverDataVO>
	{
	}

	public class PlayGameStartAnimSignal : Signal<GameStartDataVO>
	{
	}

	public class ReloadLastGameStatesSignal : Signal<GameStartDataVO>
	{
	}

	public class PlayGameCardSetupSignal : Signal<GameStartDataVO>
	{

	}

	public class GameEndCallSignal : Signal<GameOverDataVO>
	{
	}
}
