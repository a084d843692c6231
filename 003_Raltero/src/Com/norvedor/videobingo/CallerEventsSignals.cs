/*
 * Ball caller signals: speed update and change carrying ints, a pause-state update with a bool and
 * a pause type, and pause and resume signals with no payload.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class CallerSpeedUpdate : Signal<int>
	{

    }

    public class CallerSpeedChanged : Signal<int>
	{

    }

    public class CallerPauseStateUpdate : Signal<bool, ENUM_CALLER_PAUSE_TYPE>
    {

    }

    public class OnPauseBallCaller : Signal
    {

    }

    public class OnResumeBallCaller : Signal
    {

    }
}
