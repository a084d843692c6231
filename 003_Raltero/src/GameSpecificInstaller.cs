/*
 * Binds the Diamond game's pieces into the Zenject container: revealing scatter data and view
 * factories, coin and background particle factories and their presentation models, minigame data,
 * payline highlighting, win tiers and sounds. The three serialized configs supply every instance
 * bound here, so each must be assigned on the asset. CreateAssetMenu lets the installer be created
 * as an asset, and the class is tagged with the name "DiamondGame".
 */
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Animation;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.GameFeatures.MessageBox;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.General;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.ParticleSpawner;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Presentation;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Presentation.RichText;
using Diamond;
using Diamond.WinTiers;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Diamond.Minigame;
using Raltero.Slots.Installers;
using Raltero.Slots.Utils;
using UnityEngine;
using Zenject;

[CreateAssetMenu]
[SPKConfigurationInstallerName("DiamondGame")]
public class GameSpecificInstaller : SPKConfigurationInstaller
{
	[SerializeField]
	DiamondRevealingScatterConfigVO config;

	[SerializeField]
	private MinigameConfig minigameConfig;

	[SerializeField]
	private WinTiersConfig winTiersConfig;



	public override void InstallBindings()
	{
		// Configure revealing scatter
		Container.Bind<RevealingScatterVO>().FromInstance(config.RevealingScatterVO);
		// The same scatter object is bound three times. Each binding is limited by
		// WhenInjectedInto to one factory, so only that factory receives it.
		Container.BindInstance(config.RevealingScatterGameObject).WhenInjectedInto<DiamondRevealingScatterView.Factory>();
		// Consumers ask for an IFactory that takes a string argument and get one shared factory
		// instance.
		Container.Bind<IFactory<string, DiamondRevealingScatterView>>().To<DiamondRevealingScatterView.Factory>().AsSingle();
		Container.BindInstance(config.RevealingScatterGameObject).WhenInjectedInto<DiamondRevealingScatterViewHugeWin.Factory>();
		Container.Bind<IFactory<string, DiamondRevealingScatterViewHugeWin>>().To<DiamondRevealingScatterViewHugeWin.Factory>().AsSingle();
		Container.BindInstance(config.RevealingScatterGameObject).WhenInjectedInto<DiamondRevealingScatterViewJackpotWin.Factory>();
		Container.Bind<IFactory<string, DiamondRevealingScatterViewJackpotWin>>().To<DiamondRevealingScatterViewJackpotWin.Factory>().AsSingle();
		Container.BindInstance(config.Coins).WhenInjectedInto<DiamondCoinSpawnView.Factory>();
		Container.Bind<IFactory<DiamondCoinSpawnView>>().To<DiamondCoinSpawnView.Factory>().AsSingle();
		Container.BindInstance(config.ParticleBackground).WhenInjectedInto<BackgroundParticlesView.Factory>();
		Container.Bind<IFactory<BackgroundParticlesView>>().To<BackgroundParticlesView.Factory>().AsSingle();
		// BindInterfacesAndSelfTo with AsSingle gives one instance that can be reached by its own
		// type and by each interface it implements.
		Container.BindInterfacesAndSelfTo<DiamondRevealingScatterContainerPM>().AsSingle();
		Container.BindInterfacesAndSelfTo<DiamondRevealingScatterContainerHugeWinPM>().AsSingle();
		Container.BindInterfacesAndSelfTo<DiamondRevealingScatterContainerJackpotWinPM>().AsSingle();
		Container.BindInterfacesAndSelfTo<DiamonCoinSpawnContainerPM>().AsSingle();

		// Configure minigame
		Container.BindInstance(minigameConfig).AsSingle();
		// Only the interfaces are bound, so MinigameDataProvider cannot be injected by its
		// concrete type.
		Container.BindInterfacesTo<MinigameDataProvider>().AsSingle();

		//Paylines
		Container.BindInterfacesAndSelfTo<DiamondPaylinesHighlightPresenter>().AsSingle();

		// Configure win tiers
		Container.BindInstance(winTiersConfig).WhenInjectedInto<WinTiersController>();
		// Through the conditional binding above, winTiersConfig is visible only to this
		// controller.
		Container.BindInterfacesAndSelfTo<WinTiersController>().AsSingle();

		RegisterSounds();
	}
	private void RegisterSounds()
	{
		// Passes the container and the config's clips for the DiamondRevealingScatterSound values
		// to AudioMapUtils.InstallAudio.
		AudioMapUtils.InstallAudio(Container, config.audioClips.GetValues<DiamondRevealingScatterSound>());
	}
}
