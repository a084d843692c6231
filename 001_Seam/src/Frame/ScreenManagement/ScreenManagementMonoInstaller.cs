/*
 * Zenject installer for screen management in a scene. It binds ScreenManager to every interface it
 * implements as one shared instance, built with a config assembled from the serialized scene
 * references. It also binds the reconnect dialog, bad network, info loading and sub screen
 * selector services as singletons.
 */
using UnityEngine;
using Zenject;

namespace Frame.ScreenManagement
{
    public class ScreenManagementMonoInstaller : MonoInstaller
    {
        
        [SerializeField] private GameObject PreloadedInitialScreen;
        [SerializeField] private Camera RenderCamera;
        [SerializeField] private UnityEngine.EventSystems.EventSystem InputEventSystem;
        [SerializeField] private Canvas DarkOverlay;
        [SerializeField] private Canvas TouchBlocker;
        [SerializeField] private GameObject Parent;
        [SerializeField] private bool WorldPositionStays;
        [SerializeField] private string MultiUsePopup;
        [SerializeField] private string SpinnerAssetName;
        [SerializeField] private string SpinnerDefaultText;
        [SerializeField] private string LoadingScreenAssetName;
        [SerializeField] private GameObject LoadingScreenPrefab;
        
        public override void InstallBindings()
        {
            // BindInterfacesTo means each of ScreenManager's interfaces, such as IScreenManager,
            // resolves to the same object. WithArguments hands the config to the ScreenManager
            // constructor. The positional arguments below must follow the parameter order of the
            // ScreenManagerConfig constructor, not the order of the fields above.
            Container.BindInterfacesTo<ScreenManager>()
                .AsSingle()
                .WithArguments(new ScreenManager.ScreenManagerConfig(RenderCamera, 
                    InputEventSystem, 
                    PreloadedInitialScreen, 
                    DarkOverlay, 
                    Parent,
                    WorldPositionStays, 
                    MultiUsePopup,
                    SpinnerAssetName,
                    SpinnerDefaultText,
                    LoadingScreenAssetName,
                    LoadingScreenPrefab,
                    TouchBlocker));
            Container.Bind<IReconnectDialogService>().To<ReconnectDialogService>().AsSingle();
            Container.Bind<Frame.BadNetwork.IBadNetworkService>().To<Frame.BadNetwork.BadNetworkService>().AsSingle();
            Container.Bind<IInfoLoadingService>().To<InfoLoadingService>().AsSingle();
            Container.Bind<ISubScreenSelector>().To<SubScreenSelector>().AsSingle();

        }
    }
}
