/*
 * Login screen controller for the guest and FB buttons, the autologin path and the failure
 * dialogs. Init stores the injected services and disables the buttons. OnEnable attaches the
 * button click listeners and OnDisable removes them. Each manual login fires signals on the bus,
 * disables the buttons and shows a spinner whose callback starts the matching user service login,
 * with onLoginErrorHelp as its error handler. CompleteLogin hides the spinner and raises
 * OnLoginCompleted, while the failure paths hide the spinner and turn the buttons back on.
 */
using Frame.Analytics;
using Frame.Authentication;
using Frame.Device;
using Frame.Progressions;
using Frame.ScreenManagement;
using Raltero.Modules.Settings;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Modules.UI.LoginScreen
{
    public partial class LoginScreenView : MonoBehaviour
    {
        [SerializeField] private Button _fbLoginButton;
        [SerializeField] private Button _guestLoginButton;
        [SerializeField] private Button _appleLoginButton;

        private IUserService _userService;
        private IScreenManager _screenManager;
        private IPopupService _popupService;
        private IWufooHelper _wufooHelper;
        private IProgressionsService _progressionsService;
        private IProgressionsModel _progressionsModel;
        private ProgressionsConfig _progressionsConfig;
        private INativeInterface _nativeInterface;
        private SignalBus _bus;

        /// <summary>
        /// Public UnityEvent raised by CompleteLogin; listeners added from code or in the inspector
        /// are notified on each completed login.
        /// </summary>
        public UnityEvent OnLoginCompleted;
        
        [Inject]
        private void Init(IUserService userService, IScreenManager screenManager, IPopupService popupService, IWufooHelper wufooHelper, SignalBus bus,
            IProgressionsService progressionsService, IProgressionsModel progressionsModel, ProgressionsConfig progressionsConfig, INativeInterface nativeInterface)
        {
            _userService = userService;
            _screenManager = screenManager;
            _popupService = popupService;
            _wufooHelper = wufooHelper;
            _bus = bus;
            _progressionsService = progressionsService;
            _progressionsModel = progressionsModel;
            _progressionsConfig = progressionsConfig;
            _nativeInterface = nativeInterface;

            // The buttons start disabled and stay unusable until AttemptAutologin or a failure
            // path turns them on.
            SetActiveLoginButtons(false);
        }

        private void Start()
        {
            // The Apple button is hidden at Start. No click listener is added for it, and
            // SetActiveLoginButtons only sets its enabled flag to false.
            _appleLoginButton.gameObject.SetActive(false);
            
            _bus.Fire<LoginScreenOpenedSignal>();
        }

        private void OnEnable()
        {
            AddEventHandlers();
            AddButtonClickHandlers();
        }

        /// <summary>
        /// Public entry point. When ShouldAutologin is true, the buttons stay off and the autologin
        /// runs inside the spinner callback; otherwise the buttons are turned on so the user can
        /// choose a login.
        /// </summary>
        public void AttemptAutologin()
        {
            if (_userService.ShouldAutologin())
            {
                SetActiveLoginButtons(false);            
                // The login starts only when ShowSpinner invokes this callback. Errors go to
                // onLoginErrorHelp, which opens the help page and leaves the buttons as they are.
                _screenManager.ShowSpinner("LOGGING IN", () => { _userService.AttemptAutoLogin(onLoginErrorHelp); });
            }
            else
            {
                SetActiveLoginButtons(true);
            }
        }
        
        private void OnLoginFinished()
        {
            CompleteLogin();
        }

        /// <summary>
        /// Hides the spinner before raising OnLoginCompleted, so listeners such as WaitForLoginTask
        /// run with the spinner already gone.
        /// </summary>
        private void CompleteLogin()
        {
            _screenManager.HideSpinner();
            OnLoginCompleted?.Invoke();
        }

        /// <summary>
        /// Shows a failure message whose callback logs out. Once the logout finishes, OnLoginFailed
        /// runs with code -1 and an empty response, which hides the spinner and turns the buttons
        /// on without the help dialog, because -1 is not 60606.
        /// </summary>
        private void OnProgressionFetchFail()
        {
            _popupService.ShowMessageDialog("Login", 
                "Login has failed. Try again.", 
                "OK", 
                null, null, false, false, true,
                () =>
                {
                    _userService.Logout(false, null, null, () =>
                    {
                        OnLoginFailed(-1, string.Empty);
                    });
                }, true);
        }
        
        private void OnGuestLoginRequested()
        {
            _bus.Fire<LoginGuestSelectedSignal>();
            // Fires the selection signal and then a LoginBeginsSignal with type "guest" and
            // AutoLogin false, and disables the buttons before the spinner, so a second click
            // cannot start another login.
            _bus.Fire(new LoginBeginsSignal {LoginType = "guest", AutoLogin = false});
            SetActiveLoginButtons(false);
            _screenManager.ShowSpinner("LOGGING IN AS GUEST", () => { _userService.LoginAsGuest(onLoginErrorHelp); });
        }

        private void OnFBLoginRequested()
        {
            _bus.Fire<LoginFacebookSelectedSignal>();
            _bus.Fire(new LoginBeginsSignal {LoginType = "facebook", AutoLogin = false});
            SetActiveLoginButtons(false);
            _screenManager.ShowSpinner("LOGGING IN AS FB", () => { _userService.LoginAsFb(onLoginErrorHelp); });
        }
        
        private void OnAppleLoginRequested()
        {
            _bus.Fire<LoginAppleSelectedSignal>();
            _bus.Fire(new LoginBeginsSignal {LoginType = "apple", AutoLogin = false});
            SetActiveLoginButtons(false);
            _screenManager.ShowSpinner("LOGGING IN WITH APPLE", () => { _userService.LoginWithApple(onLoginErrorHelp); });
        }

        /// <summary>
        /// The guest button's visibility follows GuestModeEnabled whatever the value of active,
        /// while its enabled and interactable flags need both active and guest mode. For example,
        /// active true with guest mode off hides the guest button, and the FB button becomes
        /// enabled and interactable.
        /// </summary>
        private void SetActiveLoginButtons(bool active)
        {
            _appleLoginButton.enabled = false;
            _appleLoginButton.enabled = false;
            _fbLoginButton.enabled = active;
            _fbLoginButton.interactable = active;
            _guestLoginButton.gameObject.SetActive(_nativeInterface.GuestModeEnabled);
            _guestLoginButton.enabled = active && _nativeInterface.GuestModeEnabled;
            _guestLoginButton.interactable = active && _nativeInterface.GuestModeEnabled;
        }

        /// <summary>
        /// Every failure hides the spinner and turns the buttons back on. Only error code 60606
        /// also shows a dialog whose callback opens the help form with the server response.
        /// </summary>
        private void OnLoginFailed(int errorCode, string response)
        {
            _screenManager.HideSpinner();
            OnManualLoginTriggered();
            
            if (errorCode == 60606)
            {
                _popupService.ShowMessageDialog("Login failed", 
                    $"We couldn't recover your account data. Please, fill the help form.", 
                    "Help", null, null, false, false, false, () =>
                    {
                        _wufooHelper.OpenBootstrapHelpUrl(true, response);
                    }, false);
            }
        }

        /// <summary>
        /// Error handler passed to all four login calls in this class; it ignores the code and
        /// opens the help form with the response text.
        /// </summary>
        private void onLoginErrorHelp(int code, string response)
        {
            _wufooHelper.OpenBootstrapHelpUrl(true, response);
        }

        private void OnManualLoginTriggered()
        {
            SetActiveLoginButtons(true);
        }

        private void OnDisable()
        {
            RemoveButtonClickHandlers();
            RemoveEventHandlers();
        }

        private void AddButtonClickHandlers()
        {
            // Clears existing listeners first so that repeated enables do not register duplicates.
            // RemoveAllListeners drops only listeners added from code, not those set in the
            // inspector.
            RemoveButtonClickHandlers();
            _guestLoginButton.onClick.AddListener(OnGuestLoginRequested);
            _fbLoginButton.onClick.AddListener(OnFBLoginRequested);
        }

        private void RemoveButtonClickHandlers()
        {
            _guestLoginButton.onClick.RemoveAllListeners();
            _fbLoginButton.onClick.RemoveAllListeners();
        }
    }
}
