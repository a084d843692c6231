/*
 * Registers the MagicMoney presenters as single instances under their interfaces and their own
 * types. A task injected with an interface and a view injected with the concrete class therefore
 * share one object, which lets each view set the presenter's View for the tasks to reach.
 */
using Game.Slots.Installers;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Raltero.Slots.Installers;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [RequiredInstaller]
    [SPKConfigurationInstallerName("MagicMoney Features")]
    public class MagicMoneyFeatureInstaller:SPKConfigurationInstaller
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<FSCherryPickerPresenter>().AsSingle();
            Container.BindInterfacesAndSelfTo<MMMagicScatterPresenter>().AsSingle();
            Container.BindInterfacesAndSelfTo<MMWinPresnter>().AsSingle();
            Container.BindInterfacesAndSelfTo<MMTransitionAnimationPresenter>().AsSingle();
            Container.BindInterfacesAndSelfTo<MMJackpotExtraPresenter>().AsSingle();
            Container.BindInterfacesAndSelfTo<MMFSWIldPresenter>().AsSingle();
        }
    }
}
