/*
 * Binds the scene's TilesMoveController instance in the container so tasks can receive it through
 * injection.
 */
using Zenject;

namespace Diamond
{
    public class TilesMoveInstaller : MonoInstaller
    {
        public TilesMoveController tilesMoveController;

        public override void InstallBindings()
        {
            Container.BindInstance(tilesMoveController).AsSingle();
        }
    }
}
