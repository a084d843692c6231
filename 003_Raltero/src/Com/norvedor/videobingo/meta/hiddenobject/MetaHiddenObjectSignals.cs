/*
 * Signals for path-finder metagame events; MetaPathFinderLevelCompleteSignal carries an int and
 * ShowMetaPathFinderRewardPanel carries a reward VO.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaPathFinderLevelCompleteSignal : Signal<int>
	{
	}

	public class ProcessMetaPathFinderSpinResult : Signal
	{
	}

	public class ShowMetaPathFinderRewardPanel : Signal<MetaPathFinderRewardVO>
	{
	}

	public class MetaPathFinderRewardPanelClosed : Signal
	{
	}

	public class PlayNPCAnimationSignal : Signal
	{
	}
}
