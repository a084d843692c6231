/*
 * Ball roll-out signals: ball list and guaranteed daub updates take a VBSpinResult, and matching
 * notices follow when those lists are updated. Guaranteed daubs are applied by ENUM_DAUB_TYPE.
 * Extra balls, missed-daub counts (two ints in the On notice) and extra-daub boost completion each
 * have their own signals.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class UpdateBallsList : Signal<VBSpinResult>
	{
	}

	public class BallsListUpdated : Signal
	{
	}

	public class UpdateGuaranteedDaub : Signal<VBSpinResult>
	{
	}

	public class OnRollOutAllBalls : Signal
	{
	}

	public class OnGuaranteedDaubBallsListUpdated : Signal
	{
	}

	public class ApplyGuaranteedDaub : Signal<ENUM_DAUB_TYPE>
	{

	}

	public class OnExtraBallsUpdatedSignal : Signal
	{
	}


	public class OnUpdateMissedDaubCount : Signal<int, int>
	{
	}


	public class ExtraDaubsBoostCompleteSignal : Signal
	{
	}

	public class UpdateMissedDaubCount : Signal
	{
	}
}
