/*
 * Game-state signals: pause and resume each carry an ENUM_PAUSE_TYPE. Game reset, view pause and
 * view resume carry nothing, while the view and view-position resets carry their own value
 * objects.
 */
using com.norvedor.videobingo;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	public class PauseGameSignal : Signal<ENUM_PAUSE_TYPE>
	{
	}

	public class ResumeGameSignal : Signal<ENUM_PAUSE_TYPE>
	{}

	public class ResetGameStateSignal : Signal
	{
	}

	public class PauseViewSignal : Signal
	{
	}

	public class ResumeViewSignal : Signal
	{
	}

	public class ResetViewSignal : Signal<ResetViewVO>
	{
	}

	public class ResetViewPositionSignal : Signal<ResetViewPositionVO>
	{
	}
}
