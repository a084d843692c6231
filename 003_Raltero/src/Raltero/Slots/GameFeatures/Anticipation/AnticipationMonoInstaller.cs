/*
 * Wires the anticipation feature into the Zenject container. The MonoInstaller packs its
 * serialized inspector fields into an AnticipationConfigVO and installs AnticipationInstaller with
 * it. That installer registers the anticipation SFX and binds the config object, the presentation
 * model's interfaces and one AnticipationModel built from the configurations and loop flag. It
 * also binds the anticipation condition classes, each as a single instance.
 */
using System.Collections.Generic;
using Raltero.Slots.Audio;
using Raltero.Slots.Services.Providers;
using Zenject;
using UnityEngine;
using Raltero.Slots.GameStates;
using Raltero.Slots.GameFeatures.Anticipation.Conditions;

namespace Raltero.Slots.GameFeatures.Anticipation
{
    public class AnticipationMonoInstaller : MonoInstaller
    {
        [SerializeField] [EnumSFX(typeof(AnticipationSFX))]
        private AudioClipMap sfx;
        
        [SerializeField] private List<AnticipationConfiguration> anticipationConfigurations;
        [SerializeField] private GameObject anticipationPrefab;
        [SerializeField] private bool anticipationAudioClipLooped = true;
        
        public override void InstallBindings()
        {
            // Container.Install passes the VO as the installer's extra argument, which is how
            // AnticipationInstaller receives it through its constructor.
            Container.Install<AnticipationInstaller>(
                new AnticipationConfigVO(sfx, anticipationConfigurations, anticipationAudioClipLooped, anticipationPrefab));
        }
    }

    public class AnticipationInstaller : Installer
    {
        private AudioClipMap sfx;
        private List<AnticipationConfiguration> anticipationConfigurations;
        private bool anticipationAudioClipLooped;
        private AnticipationConfigVO anticipationConfigVo;

        public AnticipationInstaller(AnticipationConfigVO anticipationConfigVo)
        {
            // The constructor copies the VO's fields and also keeps the VO itself, so that it can
            // be bound as well.
            sfx = anticipationConfigVo.sfx;
            anticipationConfigurations = anticipationConfigVo.anticipationConfigurations;
            anticipationAudioClipLooped = anticipationConfigVo.anticipationAudioClipLooped;
            this.anticipationConfigVo = anticipationConfigVo;
        }

        public override void InstallBindings()
        {
            // sfx is dereferenced here, so a null clip map stops installation before any of the
            // later bindings are made.
            AudioMapUtils.InstallAudio(Container, sfx.GetValues<AnticipationSFX>());
            Container.Bind<AnticipationConfigVO>().FromInstance(anticipationConfigVo);
            // BindInterfacesTo exposes the presentation model only through the interfaces it
            // implements, not through its concrete type.
            Container.BindInterfacesTo<AnticipationPresentationModel>().AsSingle();
            // WithArguments supplies the list and loop flag to AnticipationModel's constructor,
            // and every IAnticipationModel request gets that one instance.
            Container.Bind<IAnticipationModel>().To<AnticipationModel>().AsSingle().WithArguments(anticipationConfigurations, anticipationAudioClipLooped);
            // Each condition is bound to its concrete class only, so consumers must ask for the
            // class itself and all of them share one instance per container.
            Container.Bind<HasScattersOnReelsOneAndTwoCondition>().AsSingle();
            Container.Bind<ShouldPlayAnticipationCondition>().AsSingle();
            Container.Bind<ShouldPlayFreespinSymbolAnticipationCondition>().AsSingle();
            Container.Bind<HasFreespinsOnFirstFourReelsCondition>().AsSingle();
            Container.Bind<HasFreespinsOnReelsCondition>().AsSingle();
        }
    }
}
