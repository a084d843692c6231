/*
 * App-level login flow with an autologin check and guest, Facebook and Apple login, each taking an
 * (int, string) error handler. It also covers logout, linking or converting a guest account, and
 * events that mark the login, logout and upgrade stages.
 */
using System;
using UnityEngine;

namespace Frame.Authentication {
	public interface IUserService
	{
		IUserModel UserModel { get; }
		bool FacebookUsed { get; }

		bool ShouldAutologin();
		void AttemptAutoLogin(Action<int, string> onLoginErrorHelp);
		void LoginAsGuest(Action<int, string> onLoginErrorHelp);
		void LoginAsFb(Action<int, string> onLoginErrorHelp);
		void LoginWithApple(Action<int, string> onLoginErrorHelp);
		/// <summary>
		/// Every Logout parameter is optional, and the popup title and message default to null.
		/// </summary>
		void Logout(bool autoLogOut = false, string popupTitle = null, string popupMessage = null, Action onComplete = null);
		void LinkGuestToFacebook();
		bool IsLoginWithAppleAvailable { get; }
		void LinkGuestToApple();
		void ConvertGuestToFacebook();

		event Action LoginStarted;
		event Action LoginFinished;
		event Action<int, string> LoginFailed;
		event Action LoginCancelled;
		event Action LogoutStarted;
		event Action LogoutFinished;
		event Action UpgradeStarted;
		event Action UpgradeFinished;
		event Action<int, string> UpgradeFailed;
		event Action ManualLoginTriggered;
	}
}
