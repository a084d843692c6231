/*
 * Handles the view's single button. If the current user has no Facebook link, it asks the user
 * service to link the guest account; otherwise it shows a dialog saying the account is already
 * linked. Injection supplies the services before RegisterView attaches the click handler, and
 * Dispose detaches the handler.
 */
using Frame.Authentication;
using Frame.ScreenManagement;
using Frame.Logger;
using Zenject;

namespace Raltero.Modules.FBUpgrade
{
    public class FBUpgradePresenter : Presenter<FBUpgradeView>
    {
        private IPopupService _popupService;
        private IUserService _userService;

        [Inject]
        private void Init(IPopupService popupService, IUserService userService)
        {
            _popupService = popupService;
            _userService = userService;
        }

        public override void RegisterView(FBUpgradeView view)
        {
            base.RegisterView(view);

            view.ButtonClicked += OnButtonClicked;
        }

        private void OnButtonClicked()
        {
            // HasFacebook is read at click time, so a link made elsewhere since the view opened is
            // respected.
            if (false == _userService.UserModel.User.HasFacebook)
            {
                _userService.LinkGuestToFacebook();
            }
            else
            {
                _popupService.ShowMessageDialog("Facebook Upgrade", "This account is already linked to facebook", "OK");
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            view.ButtonClicked -= OnButtonClicked;
        }
    }
}
