namespace Raltero.Modules.UI.LoginScreen
{
    public partial class LoginScreenView
    {
        /// <summary>
        /// Follows the user service's login events while the screen is enabled.
        /// </summary>
        private void AddEventHandlers()
        {
            // Removed first so enabling twice does not subscribe twice.
            RemoveEventHandlers();
            _userService.LoginFinished += OnLoginFinished;
            _userService.LoginFailed += OnLoginFailed;
            _userService.ManualLoginTriggered += OnManualLoginTriggered;
        }

        private void RemoveEventHandlers()
        {
            _userService.LoginFinished -= OnLoginFinished;
            _userService.LoginFailed -= OnLoginFailed;
            _userService.ManualLoginTriggered -= OnManualLoginTriggered;
        }
    }
}
