/*
 * Registers shared services in the Zenject container as single instances: a JSON parser,
 * stopwatch, time source, ticker, task factory and generic animation event model.
 * UtilsMonoInstaller lets a scene context run the same bindings.
 */
using Zenject;
using Raltero.Slots.Services.Json;
using Raltero.Slots.RalteroTime;
using Raltero.Slots.Animation;
using AnimationEvents = Raltero.Slots.Animation.AnimationEvents;
using Raltero.Slots.Sequences;
namespace Raltero.Slots.Utils
{
    public class UtilsMonoInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Install<UtilsInstaller>();
        }
    }

    public class UtilsInstaller : Installer
    {
        public override void InstallBindings()
        {
            Container.Bind<IJsonParser>().To<JsonParser>().AsSingle();
            Container.BindInterfacesAndSelfTo<Stopwatch>().AsSingle();
            Container.Bind<ITime>().To<Time>().AsSingle();
            // Ticker is bound only through its interfaces, so it cannot be resolved by its
            // concrete type, whereas Stopwatch can.
            Container.BindInterfacesTo<Ticker>().AsSingle();
            Container.Bind<TaskFactory>().ToSelf().AsSingle();
            Container.Bind<AnimationEvents.IGenericAnimationEventModel>().To<AnimationEvents.GenericAnimationEventModel>().AsSingle();
        }
    }
}
