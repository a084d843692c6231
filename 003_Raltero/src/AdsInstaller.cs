/*
 * Registers the ads data model, IronSource wrapper, rewarded video service and ads service as one
 * shared instance each, bound to their interfaces and own types.
 */
using Raltero.Modules.Ads;
using Zenject;

public class AdsInstaller : Installer
{
    public override void InstallBindings()
    {
        Container.BindInterfacesAndSelfTo<AdsDataModel>().AsSingle();
        Container.BindInterfacesAndSelfTo<AdsIronSourceNativeWrapper>().AsSingle();
        Container.BindInterfacesAndSelfTo<AdsRewardedVideoService>().AsSingle();
        Container.BindInterfacesAndSelfTo<AdsService>().AsSingle();
        // Firing this signal with no subscriber is allowed.
        Container.DeclareSignal<AdsRewardedVideoAvailableSignal>().OptionalSubscriber();
    }
}
