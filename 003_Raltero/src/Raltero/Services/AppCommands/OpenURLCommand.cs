/*
 * Opens a URL from a signal, first putting the current user's id in place of each "%USERID%"
 * token. It then reports completion at once.
 */
using System;
using Frame.Authentication;
using Frame.Logger;
using UnityEngine;

namespace Raltero.Services.AppCommands
{
	public class OpenURLSignal
	{
		public readonly string URL;
		public readonly Action OnCompletedCallback;

		public OpenURLSignal(string url, Action onCompletedCallback)
		{
			URL = url;
			OnCompletedCallback = onCompletedCallback;
		}
	}

	public class OpenURLCommand
	{
		IUserModel _userModel;

		public OpenURLCommand(IUserModel userModel)
		{
			_userModel = userModel;
		}

		public void Execute(OpenURLSignal signal)
		{
            RalteroLog.LeaveBreadcrumbTrail();

            // Example: "page?u=%USERID%" with user id "42" becomes "page?u=42".
            Application.OpenURL(signal.URL.Replace("%USERID%", _userModel.User.Id));
			signal.OnCompletedCallback?.Invoke();
		}
	}
}
