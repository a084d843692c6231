/*
 * Signals for app-state changes to modal or active, and a token balance change carrying a long.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class RalteroAppStateModalSignal : Signal
	{
	}

	public class RalteroAppStateActiveSignal : Signal
	{
	}

	public class RalteroTokenBalanceChangedSignal : Signal<long>
	{
	}
}
