/*
 * Registers the free spins bindings in the Zenject container. The MonoInstaller holds the
 * retrigger config set in the inspector and passes it to a plain Installer. That installer binds
 * both presentation models as singletons under all their interfaces and their own types, and binds
 * the config instance so it can be injected.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Event;
using Raltero.Slots.Services;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Freespins
{
    public class FreespinsFeaturesMonoInstaller : MonoInstaller
    {
        [SerializeField]
        FreeSpinsRetriggerConfigVO freeSpinsRetriggerConfigVo;

        public override void InstallBindings()
        {
            Container.Install<FreespinsFeaturesInstaller>(freeSpinsRetriggerConfigVo);
        }
    }

    public class FreespinsFeaturesInstaller : Installer
    {
        readonly FreeSpinsRetriggerConfigVO freeSpinsRetriggerConfigVo;

        public FreespinsFeaturesInstaller(FreeSpinsRetriggerConfigVO freeSpinsRetriggerConfigVo)
        {
            this.freeSpinsRetriggerConfigVo = freeSpinsRetriggerConfigVo;
        }

        public override void InstallBindings()
        {
            // AsSingle with BindInterfacesAndSelfTo makes IFreeSpinsAwardedPM and
            // IFreeSpinsAwardedExecutor resolve to one instance. That is what lets a
            // NotifyCompleted call from the view reach the Completed listeners on the other
            // interface.
            Container.BindInterfacesAndSelfTo<FreeSpinsAwardedPM>().AsSingle();
            Container.BindInterfacesAndSelfTo<FreeSpinsRewardPM>().AsSingle();
            Container.Bind<FreeSpinsRetriggerConfigVO>().FromInstance(freeSpinsRetriggerConfigVo);
        }
    }
}
