/*
 * Declares a bool-carrying signal that MetagameZombie binds to SaveMetagameZombieDataCommand.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class SaveMetaGameDataSignal : Signal<bool>
    {

    }
}
