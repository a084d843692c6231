/*
 * Zenject installer that binds the Millionaire Machine service and model as singletons. It takes
 * the inspector-set strings and passes them to each one as constructor arguments.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Modules.MillionaireMachine {
	public class MillionaireMachineInstaller : MonoInstaller {
		[SerializeField] string _featureConfigKey;
		[SerializeField] string _progressionName;
		[SerializeField] string _jackpotName;
		[SerializeField] string _jackpotTier;
		[SerializeField] string _medallionSku;
		[SerializeField] string _machineSku;
		[SerializeField] string _mmLevelUPPrefix;
		[SerializeField] string _medallionPrefabName;

		public override void InstallBindings() {
			// BindInterfacesTo exposes the class through every interface it implements. NonLazy
			// creates the instance when the container starts, not on first request.
			Container.BindInterfacesTo<MillionaireMachineService>()
				.AsSingle()
				.WithArguments( _featureConfigKey, _progressionName, _jackpotName, _jackpotTier, _medallionSku, _machineSku )
				.NonLazy();

			Container.BindInterfacesTo<MillionaireMachineModel>()
				.AsSingle()
				.WithArguments( _progressionName, _mmLevelUPPrefix, _medallionPrefabName )
				.NonLazy();
		}
	}
}
