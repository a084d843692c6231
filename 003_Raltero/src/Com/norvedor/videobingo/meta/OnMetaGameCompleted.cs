/*
 * Declares a parameterless signal that passes no payload to its listeners.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class OnMetaGameCompleted : Signal
    {

    }
}
