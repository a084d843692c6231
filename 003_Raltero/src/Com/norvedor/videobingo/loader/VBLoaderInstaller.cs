/*
 * Zenject installer for the video bingo loader: it binds the container manager and two signals as
 * single instances and exposes the loader assigned in the inspector.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.loader
{
    public class VBLoaderInstaller : MonoInstaller<VBLoaderInstaller>
    {
        [SerializeField] VideoBingoLoader videoBingoLoader;
        public override void InstallBindings()
        {
            CoroutineManager.Init(gameObject);
            Container.BindInterfacesAndSelfTo<CasinoClassicContainerManager>().AsSingle();
            Container.Bind<RalteroTokenBalanceChangedSignal>().AsSingle();
            Container.Bind<HideLoadingScreenSignal>().AsSingle();
            // Binding interfaces includes IInitializable, so Zenject calls the loader's Initialize
            // once the container is built, and that call starts the load.
            Container.BindInterfacesAndSelfTo<VideoBingoLoader>().FromInstance(videoBingoLoader);
        }
    }
}
