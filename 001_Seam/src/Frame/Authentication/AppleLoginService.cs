using System;

namespace Frame.Authentication
{
	/// <summary>
	/// Sign in with Apple. Login answers through exactly one of its callbacks: success with the
	/// Apple user id, identity token, authorization code, display name and email; error; or
	/// cancel. Sign in with Apple needs the iOS native sign-in, which this build does not carry,
	/// so every attempt ends in the error callback.
	/// </summary>
	public class AppleLoginService
	{
		public void Login(Action<string, string, string, string, string> successCallback, Action errorCallback, Action cancelCallback)
		{
			Logger.RalteroLog.LogWarning("Sign in with Apple is not available on this platform");
			errorCallback?.Invoke();
		}
	}
}
