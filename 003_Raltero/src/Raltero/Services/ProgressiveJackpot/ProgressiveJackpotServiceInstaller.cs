/*
 * Registers the jackpot service, the display presenter and the jackpot signals with Zenject.
 */
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace Raltero.Services.ProgressiveJackpot
{
    public class ProgressiveJackpotServiceInstaller : MonoInstaller
    {
        [SerializeField]private string _featureKey;

        [SerializeField]private string _featureName;
        [SerializeField] private string _configKey;

        [SerializeField]private string _mmJackpotKey;
        public override void InstallBindings()
        {
            // A single service instance is built at install time rather than on first use. It
            // receives the four inspector strings as constructor arguments.
            Container.Bind<IProgressiveJackpotService>().To<ProgressiveJackpotService>().AsSingle().WithArguments(_featureKey, _featureName, _configKey, _mmJackpotKey).NonLazy();
            // Transient, so each display view that injects a presenter gets its own instance with
            // its own state.
            Container.Bind<Presenter<ProgressiveJackpotDisplayView>>().To<ProgressiveJackpotDisplayPresenter>().AsTransient();

            // These six signals may be fired with no subscriber. The five below take the
            // container's default response to a missing subscriber.
            Container.DeclareSignal<ProgressiveJackpotStatusSignal>().OptionalSubscriber();
            Container.DeclareSignal<ProgressiveJackpotTimeoutSignal>().OptionalSubscriber();
            Container.DeclareSignal<ProgressiveJackpotTimeoutRecoverSignal>().OptionalSubscriber();
            Container.DeclareSignal<ProgressiveJackpotLocalWinSignal>().OptionalSubscriber();
            Container.DeclareSignal<ProgressiveJackpotCelebrationSignal>().OptionalSubscriber();
            Container.DeclareSignal<ProgressiveJackpotDefaultBetSignal>().OptionalSubscriber();

            Container.DeclareSignal<ProgressiveJackpotQualifiedSignal>();
            Container.DeclareSignal<ProgressiveJackpotEnabledSignal>();
            Container.DeclareSignal<ProgressiveJackpotWinSignal>();
            Container.DeclareSignal<ProgressiveJackpotNoWinSignal>();
            Container.DeclareSignal<ProgressiveJackpotSeedValueSignal>();
        }
    }
}
