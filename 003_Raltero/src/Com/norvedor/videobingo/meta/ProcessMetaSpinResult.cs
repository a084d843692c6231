/*
 * Declares a signal that carries one bool value to its listeners.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class ProcessMetaSpinResult : Signal<bool>
    {

    }
}
