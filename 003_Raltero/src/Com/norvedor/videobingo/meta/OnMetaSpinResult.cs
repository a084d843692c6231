/*
 * Declares a signal carrying an IMetaSpinResultVO; MetagameZombie routes it to a command.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class OnMetaSpinResult : Signal<IMetaSpinResultVO>
    {
    }
}
