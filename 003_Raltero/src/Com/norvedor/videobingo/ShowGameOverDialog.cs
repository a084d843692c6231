/*
 * A signal that asks for the game-over dialog, carrying a GameOverDataVO.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class ShowGameOverDialog : Signal<GameOverDataVO>
	{
	}
}
