/*
 * Registers High5MultiplierModel as the single IMultiplierModel instance that this Zenject
 * container hands to every consumer.
 */
using UnityEngine;
using Raltero.Slots.GameFeatures.Multiplier;
using Zenject;


namespace Raltero.Slots.Features.Multiplier
{
    public class High5MultiplierMonoInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IMultiplierModel>().To<High5MultiplierModel>().AsSingle();
        }
    }
}
