/*
 * Two signals that show the eagle or rocket powerup FTUE, each with an FTUEDialogVO.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class ShowMainGameEaglePowerupFTUE : Signal<FTUEDialogVO>
	{
	}

	public class ShowMainGameRocketPowerupFTUE : Signal<FTUEDialogVO>
	{
	}
}
