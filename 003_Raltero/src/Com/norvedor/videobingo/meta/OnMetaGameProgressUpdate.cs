/*
 * Declares a signal that carries two float values to its listeners.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class OnMetaGameProgressUpdate : Signal<float,float>
    {

    }
}
