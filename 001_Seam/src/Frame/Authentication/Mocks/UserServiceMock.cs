using System;

namespace Frame.Authentication.Mocks
{
    public class UserServiceMock : IUserService
    {
        public bool ShouldAutologin()
        {
            // Returning false means auto-login is never offered.
            return false;
        }

        public void LoginAsGuest(Action<int, string> onLoginErrorHelp)
        {
        }

        public void LoginAsFb(Action<int, string> onLoginErrorHelp)
        {
        }

        public void LoginWithApple(Action<int, string> onLoginErrorHelp)
        {
        }

        public void Logout(bool autoLogOut = false, string title = "", string message = "",
            Action onComplete = null)
        {
        }

        public void AttemptAutoLogin(Action<int, string> onLoginErrorHelp)
        {
        }

        public void LinkGuestToFacebook()
        {
        }

        public void ConvertGuestToFacebook()
        {
        }

        public void LinkGuestToApple()
        {
        }

        public IUserModel UserModel { get; }
        public bool FacebookUsed { get; }
        public bool IsLoginWithAppleAvailable => false;

        public event Action LoginStarted;
        public event Action LoginFinished;
        public event Action<int, string> LoginFailed;
        public event Action LogoutStarted;
        public event Action LogoutFinished;
        public event Action LoginCancelled;
        public event Action UpgradeStarted;
        public event Action UpgradeFinished;
        public event Action<int, string> UpgradeFailed;
        public event Action ManualLoginTriggered;
    }
}
