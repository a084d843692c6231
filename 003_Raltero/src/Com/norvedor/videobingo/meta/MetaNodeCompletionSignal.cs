/*
 * Declares a parameterless signal that MetagameZombie binds to
 * OnMetagameZombieProgressNodeComplete.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class MetaNodeCompletionSignal : Signal
    {

    }
}
