/*
 * Sets up general services for a slot configuration. It creates a root object for audio sources
 * under the container's default parent and adds a pause enforcer to that parent if one isn't
 * already there. It then installs the audio, utility, balance, log-filter and optional video
 * installers with its serialized settings. It binds itself as IDisposable so container teardown
 * destroys the audio root, and it queues the listed prefabs to be instantiated once the container
 * initializes.
 */
using System;
using System.Collections.Generic;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Gestures;
using Raltero.Slots.Audio;
using Raltero.Slots.Balance;
using Raltero.Slots.GameEvents;
using Raltero.Slots.GlobalValues;
using Raltero.Slots.Logging;
using Raltero.Slots.Utils;
using Raltero.Slots.Video;
using UnityEngine;
using Zenject;
using Log = Raltero.Slots.Logging.Log;

namespace Raltero.Slots.Installers
{
    [RequiredInstaller]
    [SPKConfigurationInstallerName("General")]
    public class GeneralModuleInstaller : SPKConfigurationInstaller, IDisposable
    {
        public AnimationDrivenAudioConfiguration AudioConfiguration;

        /// <summary>
        /// A bit mask whose bits are picked from Log.FilterValues in the inspector; it reaches
        /// logging only as the argument passed to LogFilterInstaller.
        /// </summary>
        [BitMaskSelector(typeof(Log.FilterValues))]
        public int LogFilter;

        public VideoConfigVO VideoConfigVo;
        public bool HasVideo;
        /// <summary>
        /// Null until CreateAudioSourcesRootGameObject runs inside InstallBindings; destroyed in
        /// Dispose.
        /// </summary>
        private GameObject audioSourceGameObject;
        public List<GameObject> prefabsToPreInstantiate;
        public bool AudioOnlyFromAnimation;

        public override void InstallBindings()
        {
            // Must run before AudioNormalInstaller is installed, because that installer receives
            // audioSourceGameObject as its argument and would otherwise get null.
            CreateAudioSourcesRootGameObject();
            SetupPauseEnforcer();

            Container.Install<AudioNormalInstaller>(new object[] { audioSourceGameObject });
            Container.Install<UtilsInstaller>();
            Container.Install<BalanceInstaller>();

            Container.Install<LogFilterInstaller>(new object[] { LogFilter });

            if (HasVideo)
            {
                Container.Install<VideoNormalInstaller>(new object[] { VideoConfigVo });
            }

            // Binding this instance as IDisposable lets the container call Dispose on teardown,
            // which removes the audio root object.
            Container.Bind<IDisposable>().FromInstance(this);
            
            // PrefabsPreInstantiator runs at container initialization, after all bindings exist,
            // so prefabs made through the IInstantiator get their dependencies injected.
            Container.Bind<IInitializable>().To<PrefabsPreInstantiator>().AsSingle().WithArguments(prefabsToPreInstantiate);
            // Consumers must inject this flag with the exact id "AudioOnlyFromAnimation"; a plain
            // bool binding would not be told apart from others.
            Container.Bind<bool>().WithId("AudioOnlyFromAnimation").FromInstance(AudioOnlyFromAnimation);
            
            // Unity object truthiness: an unassigned or destroyed asset skips the binding, so
            // AnimationDrivenAudioConfiguration is resolvable only when one is set.
            if (AudioConfiguration)
            {
                Container.Bind<AnimationDrivenAudioConfiguration>().FromInstance(AudioConfiguration);
            }
            
            Container.BindInterfacesTo<AnimationDrivenAudioPlayerController>().AsSingle();
            Container.BindInterfacesTo<GestureHandlerPresenter>().AsSingle();

            Container.BindInterfacesAndSelfTo<GlobalValuesController>().AsSingle();
            Container.DeclareSignal<GameEventMessage>();
        }

        private void SetupPauseEnforcer()
        {
            // The check happens at install time, but the component is added later, at initialize
            // time, by InitializeRootPauseEnforcer; a parent that already has one gets no second.
            if (Container.DefaultParent.gameObject.GetComponent<RootPauseResumeEnforcer>() == null)
            {
                Container.Bind<IInitializable>().To<InitializeRootPauseEnforcer>().AsSingle().NonLazy();
            }
        }

        private void CreateAudioSourcesRootGameObject()
        {
            // Parented under the container's default parent so the audio sources live in the same
            // hierarchy as the context's other objects.
            audioSourceGameObject = new GameObject();
            audioSourceGameObject.name = "Audio sources root";
            audioSourceGameObject.transform.parent = Container.DefaultParent;
        }

        public void Dispose()
        {
            Destroy(audioSourceGameObject);
        }

        /// <summary>
        /// Instantiates each listed prefab once through the container's instantiator when
        /// Initialize runs; an empty list creates nothing.
        /// </summary>
        public class PrefabsPreInstantiator : IInitializable
        {
            private IInstantiator _instantiator;
            private List<GameObject> _prefabs;

            public PrefabsPreInstantiator(List<GameObject> prefabs, IInstantiator instantiator)
            {
                _prefabs = prefabs;
                _instantiator = instantiator;
            }

            public void Initialize()
            {
                foreach (var prefab in _prefabs)
                {
                    _instantiator.InstantiatePrefab(prefab);
                }
            }
        }


        public class InitializeRootPauseEnforcer : IInitializable
        {
            readonly DiContainer _container;

            public InitializeRootPauseEnforcer(DiContainer container)
            {
                _container = container;
            }

            public void Initialize()
            {
                // AddComponent bypasses the container, so the new enforcer is injected explicitly
                // right after it is added.
                var pauseEnforcer = _container.DefaultParent.gameObject.AddComponent<RootPauseResumeEnforcer>();
                _container.Inject(pauseEnforcer);
            }
        }
    }
}
