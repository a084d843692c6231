using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using WildSavanna;
using Zenject;
using UnityEngine;

namespace Games.ScriptsOnly.Scripts
{
    public class WildSavannaGameSpecificInstaller : SPKConfigurationInstaller
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<LionStampedePresenter>().AsSingle();
            Container.BindInterfacesAndSelfTo<WinLinesAnimationLooper>().AsSingle();
            
            // Current games seem to have SymbolsProvider instance in some level scene. We want to make sure we are injecting that same instance and not having another general sybmols provider.
            // Bindings in the level scene actually run after main so it wouldn't be bound another time.
            var serviceInstances = Resources.FindObjectsOfTypeAll<SymbolsProvider>();
            if (serviceInstances.Length > 0)
                Container.BindInterfacesAndSelfTo<SymbolsProvider>().FromInstance(serviceInstances[0]).AsSingle();

            // RunSync runs handlers at the moment of firing. The two signals below must have a
            // subscriber when fired.
            Container.DeclareSignal<WildAnimationSignal>().OptionalSubscriber().RunSync();
            Container.DeclareSignal<SetWinBoxLabelSignal>().RequireSubscriber();
            Container.DeclareSignal<CoinsAnimationSignal>().RequireSubscriber();
            Container.BindInterfacesAndSelfTo<ExpandingWildContainerPM>().AsSingle();
        }
    }
}
