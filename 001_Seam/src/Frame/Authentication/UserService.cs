/*
 * Drives guest, Facebook and Apple sign-in, guest-account upgrades, automatic login and logout on
 * top of an authentication service. It keeps the shared user model and the credentials and flags
 * stored on the native interface in step with each result. Each flow reports progress both through
 * SignalBus signals and through the C# events declared below, with spinner and popup handling in
 * between. Successful logins go through HandleLoginSuccess and failed ones through
 * HandleLoginFailure. Automatic login decides from the stored flags, so what one run's successes
 * and logouts write decides the next run's autologin.
 */
using System;
using Frame.Analytics;
using Frame.AssetLoading;
using Frame.Balance;
using Frame.Device;
using Frame.Legal;
using Frame.Logger;
using Frame.Networking;
using Frame.ScreenManagement;
using Frame.Util;
using UnityEngine;
using Zenject;


namespace Frame.Authentication
{
    public class UserService : IUserService
    {

        private IAuthenticationService _authenticationService;
        private IScreenManager _screenManager;
        private ILegalService _legalService;
        private IBalanceService _balanceService;
        private IImageLoadingService _imageLoadingService;
        private INativeInterface _nativeInterface;

        private SignalBus _bus;
        
        private IPopupService _popupService;

        public IUserModel UserModel { get; set; }

        /// <summary>
        /// Set by Logout and cleared by each successful login. While it is true, the Facebook,
        /// guest and Apple autologin checks refuse to fire, except the first-time legacy case. It
        /// lives only in memory, so a new instance starts with false.
        /// </summary>
        private bool _autoLoggedOut;

        /// <summary>
        /// Passed to the image loading service as the folder for downloaded profile pictures.
        /// </summary>
        private const string ImageFolderName = "userService";
        /// <summary>
        /// For this error code the failure handlers skip their popups but still fire their signals
        /// and events.
        /// </summary>
        public const int BootstrapErrorCode = 60606;

        /// <summary>
        /// Stored in PlayerPrefs as the text of a bool ("True" or "False"), which bool.Parse reads
        /// back case-insensitively. With nothing stored it reads as false. Save runs on every set,
        /// so the flag is written at once.
        /// </summary>
        public bool FacebookUsed
        {
            get => bool.Parse(PlayerPrefs.GetString(FacebookUsedKey, "false"));
            set
            {
                PlayerPrefs.SetString(FacebookUsedKey, value.ToString());
                PlayerPrefs.Save();
            }
        }
        const string FacebookUsedKey = "facebookUsed";

        private LogoutPopupTexts _logoutPopupTexts;
        /// <summary>
        /// Injected settings. Each autologin kind is checked against these before its stored-state
        /// test.
        /// </summary>
        private AllowedAutologins _allowedAutologins;

        /// <summary>
        /// Is triggered when the login process starts.
        /// </summary>
        public event Action LoginStarted = () => { };
        /// <summary>
        /// Is triggered when the login process has finished.
        /// </summary>
        public event Action LoginFinished = () => { };
        /// <summary>
        /// Is triggered when login fails.
        /// </summary>
        public event Action<int, string> LoginFailed = (int a, string c) => { };
        /// <summary>
        /// Is triggered when the user cancels the login process.
        /// </summary>
        public event Action LoginCancelled = () => { };
        /// <summary>
        /// Is triggered when the logout process starts.
        /// </summary>
        public event Action LogoutStarted = () => { };
        
        /// <summary>
        /// Is trigerred when a logout has finished.
        /// </summary>
        public event Action LogoutFinished = () => { };

        /// <summary>
        /// Is trigerred when an upgrade starts (facebook account linked to user)
        /// </summary>
        public event Action UpgradeStarted = () => { };

        /// <summary>
        /// Raised when an upgrade completes, after the picture download if a picture URL exists.
        /// Like the other events here it starts with an empty handler, so it can be invoked without
        /// a null check.
        /// </summary>
        public event Action UpgradeFinished = () => { };

        /// <summary>
        /// Receives the error code and message. A negative balance after an upgrade arrives as -1
        /// with "Negative balance".
        /// </summary>
        public event Action<int, string> UpgradeFailed = (a, b) => { };
        
        /// <summary>
        /// Raised by AttemptAutoLogin when no allowed autologin kind qualifies, which leaves the
        /// login to the user.
        /// </summary>
        public event Action ManualLoginTriggered = () => { };

        
                
        /// <summary>
        /// The authentication service arrives under the parameter name userService. The constructor
        /// subscribes to the static SEAMTools.AutoLogout event, so each time that event fires this
        /// instance performs an automatic logout with the expired-session texts.
        /// </summary>
        public UserService(IUserModel userModel, 
            IAuthenticationService userService, 
            ILegalService legalService,
            IScreenManager screenManager,
            IPopupService popupService,
            INativeInterface nativeInterface,
            IBalanceService balanceService,
            IImageLoadingService imageLoadingService,
            SignalBus bus,
            LogoutPopupTexts logoutPopupTexts,
            AllowedAutologins allowedAutologins)
        {
            _authenticationService = userService;
            _screenManager = screenManager;
            this.UserModel = userModel;
            _legalService = legalService;
            _nativeInterface = nativeInterface;
            _balanceService = balanceService;
            _imageLoadingService = imageLoadingService;
            _popupService = popupService;
            _bus = bus;
            _logoutPopupTexts = logoutPopupTexts;
            _allowedAutologins = allowedAutologins;
            
            SEAMTools.AutoLogout += () => { Logout(true, _logoutPopupTexts.ExpiredLogoutTitle, _logoutPopupTexts.ExpiredLogoutMessage); };
        }

        /// <summary>
        /// Always false in this class.
        /// </summary>
        public bool IsLoginWithAppleAvailable => false;

        /// <summary>
        /// The signal's error text is error followed by the response, e.g. "Network login did not
        /// return a valid session: " followed by the server text. The event gets only the raw
        /// response, which is null when none was passed.
        /// </summary>
        private void NotifyLoginFailed(int errorCode, string error, string seamResponse = null)
        {
            _bus.Fire(new LoginFailedSignal() {Error = error + (seamResponse ?? string.Empty)});
            LoginFailed?.Invoke(errorCode, seamResponse);
        }

        /// <summary>
        /// The signal fires before the event, so bus listeners learn of the success first.
        /// </summary>
        private void NotifyLoginFinished()
        {
            _bus.Fire(new LoginSuccessSignal());
            LoginFinished();
        }

        /// <summary>
        /// Raises LoginStarted before calling the service. Success continues in HandleLoginSuccess.
        /// On failure, the Help button in HandleLoginFailure forwards the original error code and
        /// response to onLoginErrorHelp.
        /// </summary>
        public void LoginAsGuest(Action<int, string> onLoginErrorHelp)
        {
            RalteroLog.LeaveBreadcrumbTrail();

            LoginStarted();
            _authenticationService.LoginAsGuestAsync(UserModel, HandleLoginSuccess, (errorCode, response) =>
            {
                HandleLoginFailure(LoginType.guest, nameof(LoginAsGuest), errorCode, response, () =>
                {
                    onLoginErrorHelp.Invoke(errorCode, response);
                });
            });
        }

        /// <summary>
        /// Attaches Facebook to the current guest account. The spinner shown here is hidden on
        /// failure, on cancel, or at the end of the picture step. After a successful link, stored
        /// flags and the token are refreshed and the balance is loaded before the picture step.
        /// </summary>
        public void LinkGuestToFacebook()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            _screenManager.ShowSpinner();
            _bus.Fire(new LoginBeginsSignal()
                {LoginType = LoginType.facebook.ToString(), AutoLogin = false, FbUpgrade = true});

            _authenticationService.LinkGuestToFB(UserModel, () =>
            {
                _bus.Fire(new LoginSuccessSignal());
                // Raised only after the link succeeds. ConvertGuestToFacebook has no counterpart
                // to it.
                UpgradeStarted();
                _nativeInterface.GuestModeEnabled = false;
                FacebookUsed = true;
                SetHasFacebook(UserModel.User.HasFacebook);
                SetHasApple(UserModel.User.HasApple);
                // Id and token come from the service's current session, because this success
                // callback receives no session argument.
                SaveSEAMUserAndToken(_authenticationService.CurrentSession.CurrentUser.Id, _authenticationService.CurrentSession.SessionToken);
                _balanceService.LoadBalanceAsync(balance =>
                {
                    // A negative balance ends the upgrade as a failure with an automatic logout,
                    // so UpdateFacebookPicture is never reached and UpgradeFinished is not raised.
                    if (balance < 0)
                    {
                        Logout(true);
                        UpgradeFailed(-1, "Negative balance");
                        return;
                    }
                    UpdateFacebookPicture(true);
                });
            }, (int errorCode, string message) =>
            {
                _bus.Fire(new LoginFailedSignal() {Error = message});
                RalteroLog.LogError(nameof(UserService), nameof(LinkGuestToFacebook), $"link facebook account to guest account failed. Error message was : {message}");
                _screenManager.HideSpinner();
                // BootstrapErrorCode suppresses only the dialog. The signal, the log entry and
                // UpgradeFailed still happen.
                if (errorCode != BootstrapErrorCode)
                {
                    _popupService.ShowMessageDialog(
                        title: "Link Facebook account",
                        message: "We're experiencing problems linking your facebook account. Please try again later.",
                        buttonText: "OK"
                    );
                }
                UpgradeFailed(errorCode, message);
            }, () =>
        {
            _screenManager.HideSpinner();
            OnCancelFBLogin();
        });
        }

        /// <summary>
        /// Follows the same sequence as LinkGuestToFacebook but calls ConvertGuestToFB, uses its
        /// own dialog text and does not raise UpgradeStarted.
        /// </summary>
        public void ConvertGuestToFacebook()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            _screenManager.ShowSpinner();
            _bus.Fire(new LoginBeginsSignal() { LoginType = LoginType.facebook.ToString(), AutoLogin = false, FbUpgrade = true });

            _authenticationService.ConvertGuestToFB(UserModel, () =>
            {
                _bus.Fire(new LoginSuccessSignal());
                _nativeInterface.GuestModeEnabled = false;
                FacebookUsed = true;
                SetHasFacebook(UserModel.User.HasFacebook);
                SetHasApple(UserModel.User.HasApple);
                SaveSEAMUserAndToken(_authenticationService.CurrentSession.CurrentUser.Id, _authenticationService.CurrentSession.SessionToken);
                _balanceService.LoadBalanceAsync(balance =>
                {
                    if (balance < 0)
                    {
                        Logout(true);
                        UpgradeFailed(-1, "Negative balance");
                        return;
                    }
                    UpdateFacebookPicture(true);
                });
            }, (int errorCode, string message) =>
            {
                _bus.Fire(new LoginFailedSignal() { Error = message });
                RalteroLog.LogError(nameof(UserService), nameof(ConvertGuestToFacebook), $"convert guest account to facebook failed. Error message was : {message}");
                _screenManager.HideSpinner();

                if (errorCode != BootstrapErrorCode)
                {
                    _popupService.ShowMessageDialog(title: "Convert to Facebook account",
                        message: "We're experiencing problems converting your account to Facebook. Please try again later.",
                        buttonText: "OK");
                }

                UpgradeFailed(errorCode, message);
            }, () =>
            {
                _screenManager.HideSpinner();
                OnCancelFBLogin();
            });
        }

        /// <summary>
        /// Unlike the Facebook flows, it shows no spinner, raises no events and loads no balance.
        /// On success it turns guest mode off and stores the Facebook flag, user id and token. A
        /// failure is only logged, and cancelling does nothing.
        /// </summary>
        public void LinkGuestToApple()
        {
            RalteroLog.LeaveBreadcrumbTrail();

            _bus.Fire(new LoginBeginsSignal() { LoginType = LoginType.apple.ToString(), AutoLogin = false, FbUpgrade = false });

            _authenticationService.LinkGuestToApple(UserModel, () =>
            {
                _bus.Fire(new LoginSuccessSignal());
                _nativeInterface.GuestModeEnabled = false;
                SetHasFacebook(UserModel.User.HasFacebook);
                SaveSEAMUserAndToken(_authenticationService.CurrentSession.CurrentUser.Id, _authenticationService.CurrentSession.SessionToken);
            }, (string message) =>
            {
                RalteroLog.LogError(nameof(UserService), nameof(LinkGuestToApple), $"link guest account to apple failed. Error message was : {message}");
            }, () => 
            {
            });
        }

        /// <summary>
        /// Applies the same priority test as AttemptAutoLogin without acting on it, so callers can
        /// ask whether an attempt would start a login.
        /// </summary>
        public bool ShouldAutologin()
        {
            return (_allowedAutologins.Apple && ShouldAppleAutoLogin())
                || (_allowedAutologins.Facebook && ShouldFBAutologin())
                || (_allowedAutologins.Guest && ShouldGuestAutologin());
        }
        
        /// <summary>
        /// Tries Apple, then Facebook, then guest, and takes the first kind that is both allowed by
        /// settings and indicated by stored state. For example, with Apple sign-in stored and guest
        /// mode off, Apple wins even if Facebook also qualifies. Each chosen path fires
        /// LoginBeginsSignal with AutoLogin true before logging in.
        /// </summary>
        public void AttemptAutoLogin(Action<int, string> onLoginErrorHelp)
        {
            RalteroLog.LeaveBreadcrumbTrail();

            
            if (_allowedAutologins.Apple && ShouldAppleAutoLogin())
            {
                _bus.Fire(new LoginBeginsSignal() {LoginType = LoginType.apple.ToString(), AutoLogin = true, FbUpgrade = false});
                LoginWithApple(onLoginErrorHelp);
                return;
            }

            if (_allowedAutologins.Facebook &&  ShouldFBAutologin())
            {
                _bus.Fire(new LoginBeginsSignal(){LoginType = LoginType.facebook.ToString(), AutoLogin = true, FbUpgrade = false});
                LoginAsFb(onLoginErrorHelp);
                return;
            }

            if (_allowedAutologins.Guest && ShouldGuestAutologin())
            {
                _bus.Fire(new LoginBeginsSignal(){LoginType = LoginType.guest.ToString(), AutoLogin = true, FbUpgrade = false});
                LoginAsGuest(onLoginErrorHelp);
                return;
            }
            ManualLoginTriggered();
        }
         
        /// <summary>
        /// LoginStarted is raised before the existing-session check. On that early path listeners
        /// therefore see a start followed by LoginFailed with code -1 and a null response, and
        /// never LoginFinished.
        /// </summary>
        public void LoginAsFb(Action<int, string> onLoginErrorHelp)
        {
            RalteroLog.LeaveBreadcrumbTrail();

            LoginStarted();

            //WORKAROUND: If Login was triggered and network is already logged in when using FB, the login process needs to be aborted
            if (_authenticationService.CurrentSession.IsValid && UserModel.User.HasFacebook)
            {
                RalteroLog.LogWarning(nameof(UserService), nameof(LoginAsFb), "There is already a valid facebook network session. Please logout of the session before logging in again.");
                _popupService.ShowMessageDialog(
                    title: "Login",
                    message: "You're already logged in with Facebook. Please logout before trying again.",
                    buttonText: "OK"
                );
                NotifyLoginFailed(-1, "Already a valid facebook network session");
                return;
            }


            // Success continues in HandleLoginSuccess, which for a Facebook user finishes only
            // after the picture step. Cancelling raises LoginCancelled.
            _authenticationService.LoginWithFB(UserModel, HandleLoginSuccess, 
            (int errorCode, string response) =>
            {
                HandleLoginFailure(LoginType.facebook, nameof(LoginAsFb), errorCode, response, () =>
                {
                    onLoginErrorHelp(errorCode, response);
                });
            }, 
            OnCancelFBLogin);
        }
        
        /// <summary>
        /// Mirrors LoginAsFb without the existing-session check. Its help callback receives
        /// BootstrapErrorCode rather than the failure's own code.
        /// </summary>
        public void LoginWithApple(Action<int, string> OnLoginErorHelp)
        {
            RalteroLog.LeaveBreadcrumbTrail();

            LoginStarted();
            _authenticationService.LoginWithApple(UserModel, HandleLoginSuccess, 
            (int errorCode, string response) =>
            {
                HandleLoginFailure(LoginType.apple, nameof(LoginWithApple), errorCode, response, () =>
                {
                    OnLoginErorHelp(BootstrapErrorCode, response);
                });
            }, 
            OnCancelAppleLogin);
        }

        /// <summary>
        /// An automatic logout shows a dialog first, using the configured auto-logout texts when
        /// title or message is null, and logs out only on OK with clearCredentials false, so the
        /// stored id, token and sign-in flags remain. A manual logout starts at once and clears
        /// them. In both cases onComplete runs after HandleLogoutResponse.
        /// </summary>
        public void Logout(bool autoLogOut = false, string title = null, string message = null,
            Action onComplete = null)
        {
            // Recorded before the dialog opens, so the autologin checks refuse even while the user
            // has not yet pressed OK. LogoutStarted likewise precedes that confirmation.
            _autoLoggedOut = autoLogOut;
            LogoutStarted();
            if (autoLogOut)
            {
                _popupService.ShowMessageDialog(title: title ?? _logoutPopupTexts.AutoLogoutTitle,
                    message: message ?? _logoutPopupTexts.AutoLogoutMessage,
                    buttonText: "OK",
                    onClick: () =>
                    {
                        _authenticationService.Logout(false, () =>
                        {
                            HandleLogoutResponse(false);
                            onComplete?.Invoke();
                        });
                    }
                );
                return;
            }

            _authenticationService.Logout(true, () =>
            {
                HandleLogoutResponse(true);
                onComplete?.Invoke();
            });
        }

        /// <summary>
        /// Stores the session's user id and token and both sign-in flags, then branches in priority
        /// order: Facebook, Apple, otherwise guest. For example, a user with both Facebook and
        /// Apple takes the Facebook branch, where NotifyLoginFinished comes later from the picture
        /// step. Guest mode is switched on only in the last branch.
        /// </summary>
        private void HandleLoginSuccess(INetworkSession networkSession)
        {
            _autoLoggedOut = false;
            RalteroLog.LeaveBreadcrumbTrail();

            SetHasFacebook(UserModel.User.HasFacebook);
            SetHasApple(UserModel.User.HasApple);

            SaveSEAMUserAndToken(networkSession.CurrentUser.Id, networkSession.SessionToken);

            if (UserModel.User.HasFacebook)
            {
                FacebookUsed = true;
                UpdateFacebookPicture(false);
                _nativeInterface.GuestModeEnabled = false;
                return;
            }

            if (UserModel.User.HasApple)
            {
                _nativeInterface.GuestModeEnabled = false;
                NotifyLoginFinished();
                return;
            }

            _nativeInterface.GuestModeEnabled = true;
            NotifyLoginFinished();
        }

        /// <summary>
        /// The dialog's OK button does nothing and its Help button runs onHelpCallback. The failure
        /// signal and LoginFailed are raised right away, whether or not the dialog is shown,
        /// without waiting for the user.
        /// </summary>
        private void HandleLoginFailure(LoginType loginType, string methodName, int errorCode, string seamResponse, Action onHelpCallback)
        {
            RalteroLog.LeaveBreadcrumbTrail();

            RalteroLog.LogError(nameof(UserService), methodName ,"Network login with {0} did not return a valid session. Login failed.", seamResponse);
            string loginTypeText;
            switch (loginType)
            {
                case LoginType.facebook:
                    loginTypeText = "Facebook";
                    break;
                case LoginType.apple:
                    loginTypeText = "Apple";
                    break;
                // Any kind not listed above, which here is only guest, is labelled Guest.
                default:
                    loginTypeText = "Guest";
                    break;
            }
            if (errorCode != BootstrapErrorCode)
            {
                _popupService.ShowYesNoDialog(title: "Login",
                    message: loginTypeText + " login has failed. Please, try again later and check you have a good network connection.",
                    yesButtonText: "OK",
                    noButtonText: "Help",
                    yesCallback: null,
                    noCallback: onHelpCallback);
            }

            NotifyLoginFailed(errorCode, "Network login did not return a valid session: ", seamResponse);
        }

        private void OnCancelFBLogin()
        {
            LoginCancelled();
        }
        
        private void OnCancelAppleLogin()
        {
            LoginCancelled();
        }
        
        /// <summary>
        /// Ends either the upgrade flow (hide the spinner, UserFBUpgradeSignal, UpgradeFinished) or
        /// the login flow (NotifyLoginFinished), depending on fromUpgrade. With a picture URL that
        /// ending waits for the download in OnDownloadProfilePic; without one it happens at once.
        /// </summary>
        private void UpdateFacebookPicture(bool fromUpgrade = false)
        {
            if (!string.IsNullOrEmpty(UserModel.User.FbPictureUrl))
            {
                _imageLoadingService.DownloadImage(UserModel.User.FbPictureUrl, ImageFolderName, texture => OnDownloadProfilePic(texture, fromUpgrade));
            }
            else if (fromUpgrade)
            {
                _screenManager.HideSpinner();
                _bus.Fire(new UserFBUpgradeSignal());
                UpgradeFinished();
            }
            else
            {
                NotifyLoginFinished();
            }
        }

        private void OnDownloadProfilePic(Texture texture, bool fromUpgrade = false)
        {
            // The texture is stored on the shared user before completion is announced, so
            // listeners that read Picture see it.
            UserModel.User.Picture = texture;
            if (fromUpgrade)
            {
                _screenManager.HideSpinner();
                _bus.Fire(new UserFBUpgradeSignal());
                UpgradeFinished();
            }
            else
            {
                NotifyLoginFinished();
            }
        }

        /// <summary>
        /// Always wipes the in-memory picture and profile entries, which empties every attribute
        /// property; Clear works in place, so ProfileUpdated is not raised. With clearCredentials
        /// it also removes the local legal opt-ins and blanks every stored session and Apple value
        /// and both sign-in flags. After that, only the first-time legacy Facebook check can still
        /// trigger autologin.
        /// </summary>
        private void HandleLogoutResponse(bool clearCredentials)
        {
            IUser userToUpdate = UserModel.User;
            userToUpdate.Picture = null;
            userToUpdate.Profile.Clear();

            if (clearCredentials)
            {
                _legalService.RemoveLocalOptInAndTerms();
                
                _nativeInterface.SEAMSessionToken = "";
                _nativeInterface.SEAMUserId = "";
                
                _nativeInterface.SEAMAppleUserId = "";
                _nativeInterface.SEAMAppleIdToken = "";
                _nativeInterface.SEAMAppleAuthCode = "";
                _nativeInterface.SEAMAppleDisplayName = "";
                _nativeInterface.SEAMAppleEmail = "";

                userToUpdate.Id = null;
                SetHasFacebook(false);
                SetHasApple(false);
            }
            // Modal screens close before the logout signal and event fire.
            _popupService.CloseAllModalScreens();

            _bus.Fire(new UserLogOutSignal());
            LogoutFinished();
        }

        private void SaveSEAMUserAndToken(string userId, string token)
        {
            _nativeInterface.SEAMUserId = userId;
            _nativeInterface.SEAMSessionToken = token;
        }

        private void SetHasFacebook(bool value)
        {
            _nativeInterface.SEAMHasFacebook = value;
        }

        private void SetHasApple(bool value)
        {
            _nativeInterface.SEAMHasAppleSignIn = value;
        }

        /// <summary>
        /// True when guest mode is off, no automatic logout has happened in this instance and a
        /// Facebook account is stored, or when FirstTimeLegacyUser holds. It is virtual, so
        /// subclasses can replace the rule.
        /// </summary>
        protected virtual bool ShouldFBAutologin()
        {
            return (!_nativeInterface.GuestModeEnabled && !_autoLoggedOut && _nativeInterface.SEAMHasFacebook) || FirstTimeLegacyUser(usingFb: true) ;
        }

        /// <summary>
        /// Can be true only when usingFb is true and guest mode is off, with no stored token or
        /// user id, no stored Facebook flag and no bootstrap yet. Called with false, as
        /// ShouldGuestAutologin does, it always returns false.
        /// </summary>
        protected bool FirstTimeLegacyUser(bool usingFb)
        {
            var result = usingFb && !_nativeInterface.GuestModeEnabled && string.IsNullOrEmpty(_nativeInterface.SEAMSessionToken) 
                                                                       && string.IsNullOrEmpty(_nativeInterface.SEAMUserId) 
                                                                       && !_nativeInterface.SEAMHasFacebook
                                                                       && !_nativeInterface.SeamHasBeenBootstrapped;
            return result;
        }

        protected virtual bool ShouldGuestAutologin()
        {
            // Requires guest mode on, no automatic logout and a non-empty stored token. The legacy
            // term adds nothing, because it is false for usingFb false.
            return (_nativeInterface.GuestModeEnabled && !_autoLoggedOut && !string.IsNullOrEmpty(_nativeInterface.SEAMSessionToken)) || FirstTimeLegacyUser(usingFb: false);
        }

        /// <summary>
        /// Unlike the other two checks it has no legacy case, and it is private rather than
        /// virtual.
        /// </summary>
        private bool ShouldAppleAutoLogin()
        {
            return _allowedAutologins.Apple && !_autoLoggedOut && !_nativeInterface.GuestModeEnabled && _nativeInterface.SEAMHasAppleSignIn;
        }

        /// <summary>
        /// The ToString text of a member, e.g. "facebook", is what LoginBeginsSignal carries as
        /// LoginType, so renaming a member changes that value.
        /// </summary>
        private enum LoginType
        {
            guest,
            facebook,
            apple
        }

        /// <summary>
        /// The Auto pair is Logout's fallback when no title or message is passed, and the Expired
        /// pair is used by the SEAMTools.AutoLogout handler.
        /// </summary>
        [Serializable]
        public class LogoutPopupTexts
        {
            public string AutoLogoutTitle;
            public string AutoLogoutMessage;
            public string ExpiredLogoutTitle;
            public string ExpiredLogoutMessage;
        }

        /// <summary>
        /// All three default to true, so every autologin kind is permitted unless configured
        /// otherwise.
        /// </summary>
        [Serializable]
        public class AllowedAutologins
        {
            public bool Apple = true;
            public bool Facebook = true;
            public bool Guest = true;
        }
    }
}
