/*
 * Binds the revealing scatter feature from a config object: the shared settings, factories for the
 * scatter and background particle views, the container presenter, and the feature's sounds.
 */
using Raltero.Slots.Audio;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.RevealingScatter
{
	public class RevealingScatterNormalInstaller : Installer
	{
		private RevealingScatterConfigVO config;
		
		public RevealingScatterNormalInstaller(RevealingScatterConfigVO config)
		{
			this.config = config;
		}
		
		public override void InstallBindings()
		{
			Container.Bind<RevealingScatterVO>().FromInstance(config.RevealingScatterVO);
			
			// The prefab GameObject is bound only for RevealingScatterView.Factory, so that
			// factory's constructor receives it while other GameObject injections are unaffected.
			Container.BindInstance(config.RevealingScatterGameObject).WhenInjectedInto<RevealingScatterView.Factory>();
			Container.Bind<IFactory<RevealingScatterView>>().To<RevealingScatterView.Factory>().AsSingle();
			
			Container.BindInstance(config.ParticleBackground).WhenInjectedInto<BackgroundParticlesView.Factory>();
			Container.Bind<IFactory<BackgroundParticlesView>>().To<BackgroundParticlesView.Factory>().AsSingle();

			Container.BindInterfacesAndSelfTo<RevealingScatterContainerPM>().AsSingle();
			RegisterSounds();
		}
		
		private void RegisterSounds()
		{
			// Registers the config's audio clips keyed by RevealingScatterSound values.
			AudioMapUtils.InstallAudio(Container, config.audioClips.GetValues<RevealingScatterSound>());
		}
	}
}
