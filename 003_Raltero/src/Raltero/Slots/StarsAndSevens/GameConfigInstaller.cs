/*
 * Binds the scene's win-animation controller, win-message presenter and pay-table handler as
 * shared single instances, and creates one JackpotAnimatorPresenter that both its interface and
 * its own type resolve to.
 */
using UnityEngine;
using Zenject;
using Raltero.Slots.Reels.Presenters;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.GameStates.SerializableConfig;

using Raltero.Slots.StarsAndSevens;
namespace Raltero.Slots.StarsAndSevens
{
    public class GameConfigInstaller : MonoInstaller
    {
        public ToasterHighlightView toasterHighlight;

        public WinningAnimationsController winAnimController;
         public PayTableHandler payTableHandler;



        public override void InstallBindings()
        {
            Container.Bind<WinningAnimationsController>().FromInstance(winAnimController).AsSingle();
            Container.Bind<IWinMessagePresenter>().FromInstance(toasterHighlight).AsSingle();

            // Interface and concrete type share one instance, so the view that registers itself
            // through IJackpotAnimatorPresenter is the same one ShowJackpotTask reads.
            Container.BindInterfacesAndSelfTo<JackpotAnimatorPresenter>().AsSingle();

            Container.Bind<PayTableHandler>().FromInstance(payTableHandler).AsSingle();
            winAnimController.EnableAnticipationAnimation();
        }
    }
}
