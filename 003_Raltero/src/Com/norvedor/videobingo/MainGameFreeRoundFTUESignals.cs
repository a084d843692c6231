/*
 * Payload-free signals to show the free-round FTUE and to report that a free-round option was
 * chosen.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class ShowFreeRoundFTUE : Signal
    {
    }

    public class FreeRoundOptionSelectedSignal : Signal
    {
    }
}
