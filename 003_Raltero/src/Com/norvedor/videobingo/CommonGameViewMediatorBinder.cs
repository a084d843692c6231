/*
 * Pairs the loading screen, token HUD, screen transition and help dialog views with their
 * mediators through the ViewMediatorBinder base.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo {

    public class CommonGameViewMediatorBinder : ViewMediatorBinder {
        
        public override void InstallViewMediatorBindings() {

            BindViewMediator<VBScreenLoadView, VBScreenLoadMediator>();
            BindViewMediator<HUDTokenView, HUDTokenMediator>();
            BindViewMediator<ScreenTransition, ScreenTransitionMediator>();

            BindViewMediator<HelpScreenDialogView, HelpScreenDialogMediator>();
        }
    }
}
