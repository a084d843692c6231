/*
 * Binds the expanding-wild view factory, one shared container, tuning values and sounds from a
 * config object.
 */
using Raltero.Slots.Audio;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.ExpandingWild
{
	public class ExpandingWildNormalInstaller : Installer
	{
		private ExpandingWildConfigVO config;

		public ExpandingWildNormalInstaller(ExpandingWildConfigVO config)
		{
			this.config = config;
		}
        
		public override void InstallBindings()
		{
			// Scoped to the factory so no other GameObject injection receives this prefab.
			Container.BindInstance(config.ExpandingWildPrefab).WhenInjectedInto<ExpandingWildView.Factory>();
			Container.Bind<IFactory<ExpandingWildView>>().To<ExpandingWildView.Factory>().AsSingle();
            // Binding interfaces as well exposes IExpandingWildContainerPM and IDisposable, so
            // Zenject calls Dispose when the container is torn down.
            Container.BindInterfacesAndSelfTo<ExpandingWildContainerPM>().AsSingle();
            Container.Bind<ExpandingWildVO>().FromInstance(config.expandingWildVO);
            RegisterSounds();
		}

		private void RegisterSounds()
		{
			AudioMapUtils.InstallAudio(Container, config.audioClips.GetValues<ExpandingWildAudio>());
		}
	}
}
