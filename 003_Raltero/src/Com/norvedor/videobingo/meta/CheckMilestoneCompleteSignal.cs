/*
 * Declares a signal type that carries one bool value to its listeners.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class CheckMilestoneCompleteSignal : Signal<bool>
    {

    }
}
