/*
 * A signal for a jackpot win, carrying a long and a string in that order.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class JackpotWonSignal : Signal<long, string>
    {
    }
}
