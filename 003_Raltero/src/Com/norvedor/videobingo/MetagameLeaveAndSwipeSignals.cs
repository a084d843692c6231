/*
 * Payload-free signals for leaving the metagame and for showing the swipe FTUE.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class LeaveMetagame : Signal
    {

    }

    public class OnShowSwipeFTUE : Signal
    {

    }
}
