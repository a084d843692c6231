/*
 * Binds MainStepperAnimatorPresenter as one shared instance under every interface it implements.
 */
using Zenject;

namespace Raltero.Slots.MainAnimator.Stepper
{
    public class MainStepperAnimatorInstaller : Installer
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesTo<MainStepperAnimatorPresenter>().AsSingle();
        }
    }
}
