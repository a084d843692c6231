/*
 * Declares a parameterless signal; MetagameZombie binds it to InitMetagameZombieCommand.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class InitMetaGameSignal : Signal
    {

    }
}
