/*
 * Binds the claim model and the mini-game controller as single shared instances, so every
 * injection point sees the same game state.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameFeatures.Dond.Models;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Installers
{
    public class DondSpinServiceInstaller : Installer
    {
        public override void InstallBindings()
        {
            Container.Bind<DondClaimModel> ().AsSingle();
            Container.Bind<DondMiniGameController>().AsSingle();
        }
    }
}
