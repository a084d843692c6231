/*
 * A single payload-free signal for game over, so listeners receive no data with it.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class GameOverSignal : Signal
	{
	}
}
