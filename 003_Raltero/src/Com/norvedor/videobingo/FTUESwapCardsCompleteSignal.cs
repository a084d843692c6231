/*
 * A payload-free signal named for completion of the FTUE card-swap step.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class FTUESwapCardsCompleteSignal : Signal
	{

	}
}
