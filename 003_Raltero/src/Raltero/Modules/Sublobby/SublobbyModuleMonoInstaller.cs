/*
 * Registers the sublobby module with Zenject. One SublobbyActivationService instance serves both
 * its service and model interfaces, built with the two Inspector strings as extra constructor
 * arguments. A single analytics service is bound alongside a presenter binding for the sublobby
 * view.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Sublobby
{
    public class SublobbyModuleMonoInstaller : MonoInstaller
    {
        public string LoadSublobbyTrigger;
        public string MachinesProgressionMap;

        public override void InstallBindings()
        {
            Container.Bind(typeof(ISublobbyActivationService), typeof(ISublobbyActivationModel))
                .To<SublobbyActivationService>()
                .AsSingle()
                .WithArguments(this.LoadSublobbyTrigger, this.MachinesProgressionMap);

            Container.Bind<ISublobbyAnalyticsService>()
                     .To<SublobbyAnalyticsService>()
                     .AsSingle();

            // Transient, so each request for Presenter<SublobbyView> gets a new SublobbyPresenter,
            // which the view disposes in OnDestroy.
            Container.Bind<Presenter<SublobbyView>>().To<SublobbyPresenter>().AsTransient();
        }
    }
}
