/*
 * Ball and daub boost signals: main game activation, running out of balls, purchases of extra
 * daubs, single daubs and extra balls, single-daub completion, and a ball call carrying an int.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class OnMainGameActiveSignal : Signal
	{
	}

	public class OutOfBallsSignal : Signal
	{
	}

	public class ExtraDaubsBoostPurchasedSignal : Signal
	{
	}

	public class SingleDaubBoostPurchasedSignal : Signal
	{

	}

	public class SingleDaubBoostCompleteSignal : Signal
	{
	}

	public class ExtraBallsPurchasedSignal : Signal
	{
	}

	public class OnCallBallSignal : Signal<int>
	{
	}
}
