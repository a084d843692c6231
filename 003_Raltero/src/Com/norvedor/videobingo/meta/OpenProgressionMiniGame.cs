/*
 * Parameterless signal with no payload, named for opening the progression mini-game.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
	public class OpenProgressionMiniGame: Signal
	{
		public OpenProgressionMiniGame()
		{
		
		}
	}
}
