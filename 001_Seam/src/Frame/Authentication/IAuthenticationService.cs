/*
 * Server-side account operations: prebootstrap, guest, Facebook and Apple login, linking a guest
 * account to another provider, logout, profiles and email checks. Everything is callback-based,
 * and most failures arrive as an int code plus a string message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Frame.Authentication
{
	public interface IAuthenticationService
	{
		INetworkSession CurrentSession { get; }
		bool IsPrebootstrapCompleted { get; }

		void CompletePrebootstrap(Action callback, Action<int, string> errorCallback);
		void LoginAsGuestAsync(IUserModel localUser, Action<INetworkSession> callback, Action<int, string> errorCallback);
		/// <summary>
		/// The Facebook and Apple logins add a cancel callback, which guest login does not have.
		/// </summary>
		void LoginWithFB(IUserModel localUser, Action<INetworkSession> callback, Action<int, string> errorCallback, Action cancelCallback);
		void LoginWithApple(IUserModel localUser, Action<INetworkSession> callback, Action<int, string> errorCallback, Action cancelCallback);
		void LinkGuestToFB(IUserModel localUser, Action sucessCallback, Action<int, string> failCallback, Action cancelCallback);
		void ConvertGuestToFB(IUserModel localUser, Action sucessCallback, Action<int, string> failCallback, Action cancelCallback);
		/// <summary>
		/// Unlike the Facebook link, a failure here passes only a string, with no int code.
		/// </summary>
		void LinkGuestToApple(IUserModel localUser, Action successCallback, Action<string> failCallback, Action cancelCallback);
		void Logout(bool invalidateSeamSession, Action callback);
		bool HasValidSession();
		void DeleteUser(string userId, Action callback, Action errorCallback);
		void UpdateProfile(IUserModel localUser, Dictionary<string, object> userProfile, Action callback = null, Action errorCallback = null);
		void SetProfile(IUserModel localUser, Dictionary<string, object> userProfile, Action callback = null, Action errorCallback = null);
		/// <summary>
		/// The new() constraint lets implementations construct each T themselves.
		/// </summary>
		void GetUserProfiles<T>(List<string> ids, Action<List<T>> callback, Action errorCallback = null) where T: IUser, new();
		void ValidateEmail(string email, Action<bool> callback, Action errorCallback);
	}
}
