/*
 * Registers the symbol set, a tile view factory chosen by reel configuration, and a tile audio
 * model in a Zenject container. The MonoBehaviour installer packs its inspector fields into one
 * config object and installs the plain installer with it, which unpacks them again. Which factory
 * a consumer receives depends on the "ReelConfigType" value resolved at injection time, so that ID
 * must be bound in the same container.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Installers;
using Raltero.Slots.Tiles.Factories.Stepper;
using Raltero.Slots.Audio;

namespace Raltero.Slots.Symbols
{
	public class AvailableSymbolsInstaller : MonoInstaller
	{
        public Transform tilesPoolContainer;
        public GameSymbolsSet symbolsSet;
        public List<GameSymbolPrefabMap> gamePrefabMaps;

		public override void InstallBindings()
		{
			Container.Install<AvailableSymbolsNormalInstaller>(new object[] { new AvailableSymbolsConfigVO(symbolsSet, gamePrefabMaps, tilesPoolContainer) });
		}
	}

	public class AvailableSymbolsNormalInstaller : Installer
	{
		public Transform tilesPoolContainer;
		public GameSymbolsSet symbolsSet;
		public List<GameSymbolPrefabMap> gamePrefabMaps;

		public AvailableSymbolsNormalInstaller(AvailableSymbolsConfigVO availableSymbolsConfigVo)
		{
			tilesPoolContainer = availableSymbolsConfigVo.tilesPoolContainer;
			symbolsSet = availableSymbolsConfigVo.symbolsSet;
			gamePrefabMaps = availableSymbolsConfigVo.gamePrefabMaps;
		}

		public override void InstallBindings()
		{
			Container.BindInstance(symbolsSet);
			Container.BindInterfacesTo<TileViewAbstractFactory>()
				.AsSingle()
				.WithArguments(tilesPoolContainer == null ? new object[] { gamePrefabMaps } : new object[] { gamePrefabMaps, tilesPoolContainer })
				.When((context) => {
				var type = context.Container.ResolveId<ReelConfigType>("ReelConfigType");
				return type == ReelConfigType.NORMAL || type == ReelConfigType.TUMBLING_REELS;
			});
			Container.BindInterfacesTo<TileStepperViewAbstractFactory>()
				.AsSingle()
				.WithArguments(new object[] { gamePrefabMaps })
				.When((context) => {
				var type = context.Container.ResolveId<ReelConfigType>("ReelConfigType");
				return type == ReelConfigType.STEPPER;
			});
			Container.BindInterfacesTo<TileAudioModel>()
				.FromMethod(c => {
					var instance = c.Container.Instantiate<TileAudioModel>();
					// Each prefab map's audio clips are registered under that map's set id when
					// the singleton is first built.
					foreach (var gsm in gamePrefabMaps)
					{
						instance.RegisterTileAudioSet(gsm.Id, gsm.AudioMap);
					}
					return instance;
				})
				.AsSingle();
		}
	}
}
