/*
 * Zenject installer for the rocket feature. It wraps the serialized prefab reference in a
 * RocketConfiguration with a private setter. It binds the data provider, that configuration and
 * RocketPM's interfaces as single shared instances for the rocket tasks to receive.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Rocket.Data;
using Raltero.Slots.GameFeatures.Rocket.Models;
using Raltero.Slots.GameFeatures.Rocket.View;
using Raltero.Slots.Sequences.Actions;
using System;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Rocket.Installers
{
	public class RocketConfiguration
	{
		public GameObject RocketGameObject { get; private set; }

		public RocketConfiguration(GameObject rocketGameObject)
		{
			RocketGameObject = rocketGameObject;
		}
	}

	[Serializable]
	public class RocketConfigurationVO
	{
		public GameObject RocketGameObject;
	}

	public class RocketInstaller : Zenject.Installer
	{
		private RocketConfiguration _rocketConfiguration;

		public RocketInstaller(RocketConfigurationVO rocketConfigurationVo)
		{
			// The configuration is built once here, from the serialized VO passed to the
			// constructor.
			this._rocketConfiguration = new RocketConfiguration(rocketConfigurationVo.RocketGameObject);
		}

		public override void InstallBindings()
		{
			Container.Bind<IRocketDataProvider>().To<RocketDataProvider>().AsSingle();
			// FromInstance binds the object created in the constructor, so ShowRocketTask gets
			// that exact prefab reference.
			Container.Bind<RocketConfiguration>().ToSelf().FromInstance(this._rocketConfiguration).AsSingle();
			// Every interface RocketPM implements resolves to the same single instance.
			Container.BindInterfacesTo<RocketPM>().AsSingle();
		}
	}
}
