/*
 * A signal that shows the wager screen FTUE using the given FTUEDialogVO.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class ShowWagerScreenFTUE : Signal<FTUEDialogVO>
	{
	}
}
