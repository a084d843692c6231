/*
 * Two payload-free signals, named for requesting the game config load and for its receipt.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class OnConfigReceivedSignal : Signal
	{
	}

	public class LoadGameConfigSignal : Signal
	{

	}
}
