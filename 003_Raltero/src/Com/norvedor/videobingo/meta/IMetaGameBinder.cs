/*
 * Installs a meta game's bindings into a Zenject DiContainer and can remove them again; it also
 * reports feature toggles and an FTUE info count.
 */
using Zenject;

namespace com.norvedor.videobingo.meta
{
    public interface IMetaGameBinder
    {
        void InstallBindings(DiContainer container);

        void InitSpinService();

        bool EnableCollections();

        bool EnableClickHandler();

        int GetFTUEInfoCount();

        void UnbindInjections();
    }
}
